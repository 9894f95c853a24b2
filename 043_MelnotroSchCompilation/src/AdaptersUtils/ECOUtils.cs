/*
 * Builds an ECO copy of a compiled document in which net pins are renumbered to the designators
 * mapped for the "PCBLIB" model. Each net is scanned pin by pin. A pin whose first mapped
 * designator differs from its own id is replaced by a copy carrying that designator, and every
 * further mapped designator adds another copy. Only nets that gained pins are rebuilt, and only
 * components owning an added pin are rebuilt with adjusted pin lists. Nets must be collected
 * before components, because the component pass reads the pin lists filled during the net pass.
 */
using Melnotro.Sch.Compilation.Adapters;
using ECOCopies = Melnotro.Sch.Compilation.Adapters.ECOCopies;
using Melnotro.Sch.SignalCreator.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    public static class ECOUtils
    {
        /// <summary>
        /// Returns a new document copy with a freshly created id. Nets and components that need no
        /// change are passed into it as the same adapter objects rather than copies.
        /// </summary>
        public static DocumentBaseAdapter CreateDocumentForECO(DocumentBaseAdapter baseDocument)
        {
            // These two accumulators are filled by CollectNets across all nets and then read by
            // CollectComponents, so they hold the pins removed and added anywhere in the document.
            List<NetItemPinAdapter> removedPins = new List<NetItemPinAdapter>();
            List<ECOCopies.NetItemPinAdapterECOCopy> addedPins = new List<ECOCopies.NetItemPinAdapterECOCopy>();

            IReadOnlyList<NetAdapter> CollectNets()
            {
                List<NetAdapter> collectedNets = new List<NetAdapter>();
                foreach (NetAdapter n in UDMUtils.GetObjectAdapters<NetAdapter>(baseDocument.DM_NetCount(), id => baseDocument.DM_Nets(id)))
                {
                    NetAdapter netAdapter = GetOrCreateNetForECO(n, out IEnumerable<NetItemPinAdapter> newRemovedPins, out IEnumerable<ECOCopies.NetItemPinAdapterECOCopy> newAddedPins);
                    collectedNets.Add(netAdapter);
                    removedPins.AddRange(newRemovedPins);
                    addedPins.AddRange(newAddedPins);
                }
                return collectedNets;
            }

            IReadOnlyList<ComponentAdapter> CollectComponents()
            {
                List<ComponentAdapter> collectedComponents = new List<ComponentAdapter>();
                HashSet<Layer3Id> affectedComponentsIds = new HashSet<Layer3Id>();
                // The set is keyed on the owner of each added copy. A component owning none of
                // them is returned unchanged by GetOrCreateComponentForECO.
                addedPins.ForEach((ECOCopies.NetItemPinAdapterECOCopy addedPin) => affectedComponentsIds.Add(addedPin.Part.GetOwnerComponent().Id));
                foreach (ComponentAdapter n in UDMUtils.GetObjectAdapters<ComponentAdapter>(baseDocument.DM_ComponentCount(), id => baseDocument.DM_Components(id)))
                {
                    ComponentAdapter componentAdapter = GetOrCreateComponentForECO(n, removedPins, addedPins, affectedComponentsIds);
                    collectedComponents.Add(componentAdapter);
                }
                return collectedComponents;
            }

            // CollectNets must run first: until it has run, removedPins and addedPins are empty
            // and no component would be treated as affected.
            IReadOnlyList<NetAdapter> overrideNets = CollectNets();
            IReadOnlyList<ComponentAdapter> overrideComponents = CollectComponents();

            return CreateDocumentECOCopy(baseDocument, overrideNets, overrideComponents);
        }

        /// <summary>
        /// Picks the ECO copy type that matches the document subtype. Any other subtype throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static DocumentBaseAdapter CreateDocumentECOCopy(DocumentBaseAdapter baseDocument, IReadOnlyList<NetAdapter> overrideNets, IReadOnlyList<ComponentAdapter> overrideComponents) =>
            baseDocument switch
            {
                DocumentLogicalAdapter analogAdapter => new ECOCopies.DocumentLogicalAdapterECOCopy(Layer3Id.Create(), analogAdapter, overrideNets, overrideComponents),
                DocumentPhysicalAdapter digitalAdapter => new ECOCopies.DocumentPhysicalAdapterECOCopy(Layer3Id.Create(), digitalAdapter, overrideNets, overrideComponents),
                DocumentFlattenedAdapter pcbAdapter => new ECOCopies.DocumentFlattenedAdapterECOCopy(Layer3Id.Create(), pcbAdapter, overrideNets, overrideComponents),
                _ => throw new ArgumentOutOfRangeException($"Unhandled value for document adapter: {baseDocument.GetType()}"),
            };


        /// <summary>
        /// Returns baseNet itself with empty out sequences when no pin gains a mapped designator.
        /// Otherwise it returns a rebuilt net and reports which pins were replaced and which copies
        /// were created.
        /// </summary>
        static NetAdapter GetOrCreateNetForECO(NetAdapter baseNet, out IEnumerable<NetItemPinAdapter> removedPins, out IEnumerable<ECOCopies.NetItemPinAdapterECOCopy> addedPins)
        {
            // Both lists stay null until first needed, so unchanged nets allocate nothing.
            List<NetItemPinAdapter> pinsToRemove = null;
            List<ECOCopies.NetItemPinAdapterECOCopy> pinsToAdd = null;

            void AddPinToRemove(NetItemPinAdapter pinToRemove)
            {
                if (pinsToRemove == null)
                    pinsToRemove = new List<NetItemPinAdapter>();
                pinsToRemove.Add(pinToRemove);
            }

            void AddPinToAdd(NetItemPinAdapter basePin, string pinMappedId)
            {
                if (pinsToAdd == null)
                    pinsToAdd = new List<ECOCopies.NetItemPinAdapterECOCopy>();
                pinsToAdd.Add(new ECOCopies.NetItemPinAdapterECOCopy(Layer3Id.Create(), basePin, pinMappedId));
            }

            foreach (NetItemPinAdapter p in UDMUtils.GetObjectAdapters<NetItemPinAdapter>(baseNet.DM_PinCount(), id => baseNet.DM_Pins(id)))
            {
                // Only the first mapped designator can replace the pin. For example, pin "A1"
                // mapped to "5" is removed and a copy "5" is added. Pin "3" mapped to "3" and "7"
                // is kept, and only a copy "7" is added. The match is case-insensitive, so "a1"
                // against "A1" counts as unchanged.
                bool isFirstMapped = true;
                foreach (string mappedPinDesignator in UDMUtils.GetMappedPinDesignators(p, "PCBLIB"))
                {
                    if (isFirstMapped)
                    {
                        isFirstMapped = false;
                        if (!mappedPinDesignator.Equals(p.DM_Id(), StringComparison.OrdinalIgnoreCase))
                        {
                            AddPinToRemove(p);
                            AddPinToAdd(p, mappedPinDesignator);
                        }
                    }
                    else
                    {
                        AddPinToAdd(p, mappedPinDesignator);
                    }
                }
            }

            // A removal is always paired with an addition, so a null pinsToAdd means the net has
            // no change at all.
            if (pinsToAdd == null)
            {
                removedPins = Enumerable.Empty<NetItemPinAdapter>();
                addedPins = Enumerable.Empty<ECOCopies.NetItemPinAdapterECOCopy>();
                return baseNet;
            }
            // pinsToRemove can still be null here, when a net only gained extra designators and no
            // pin was replaced.
            removedPins = pinsToRemove ?? Enumerable.Empty<NetItemPinAdapter>();
            addedPins = pinsToAdd;
            return CreateNetForECO(baseNet, pinsToRemove, pinsToAdd);
        }

        static NetAdapter CreateNetForECO(NetAdapter baseNet, List<NetItemPinAdapter> pinsToRemove, List<ECOCopies.NetItemPinAdapterECOCopy> pinsToAdd)
        {
            // Starts from all net items, not only pins. It drops the replaced pins and appends the
            // new copies at the end of the list.
            IDMObjectsList CollectItems()
            {
                IDMObjectsList collectedItems = new IDMObjectsList();
                foreach (NetItemAdapter item in UDMUtils.GetObjectAdapters<NetItemAdapter>(baseNet.DM_AllNetItemCount(), id => baseNet.DM_AllNetItems(id)))
                {
                    collectedItems.Add(item);
                }
                pinsToRemove?.ForEach(pinToRemove => collectedItems.Remove(pinToRemove));
                pinsToAdd.ForEach(pinToAdd => collectedItems.Add(pinToAdd));
                return collectedItems;
            }

            IDMObjectsList overrideItems = CollectItems();
            return CreateNetECOCopy(baseNet, overrideItems);
        }

        /// <summary>
        /// Chooses the ECO copy type that matches the net subtype. Any other net falls back to the
        /// plain NetAdapterECOCopy.
        /// </summary>
        static NetAdapter CreateNetECOCopy(NetAdapter baseNet, IDMObjectsList overrideItems) =>
            baseNet switch
            {
                SubNetAdapter subNetAdapter => new ECOCopies.SubNetAdapterECOCopy(Layer3Id.Create(), subNetAdapter, overrideItems),
                WideNetAdapter wideNetAdapter => new ECOCopies.WideNetAdapterECOCopy(Layer3Id.Create(), wideNetAdapter, overrideItems),
                HarnessNetAdapter harnessNetAdapter => new ECOCopies.HarnessNetAdapterECOCopy(Layer3Id.Create(), harnessNetAdapter, overrideItems),
                _ => new ECOCopies.NetAdapterECOCopy(Layer3Id.Create(), baseNet, overrideItems),
            };


        static ComponentAdapter GetOrCreateComponentForECO(ComponentAdapter baseComponent, List<NetItemPinAdapter> pinsToRemove, List<ECOCopies.NetItemPinAdapterECOCopy> pinsToAdd, HashSet<Layer3Id> affectedComponentsIds)
        {
            // Components outside the affected set are reused as they are.
            if (!affectedComponentsIds.Contains(baseComponent.Id))
                return baseComponent;
            return CreateComponentForECO(baseComponent, pinsToRemove, pinsToAdd);
        }

        static ComponentAdapter CreateComponentForECO(ComponentAdapter baseComponent, List<NetItemPinAdapter> pinsToRemove, List<ECOCopies.NetItemPinAdapterECOCopy> pinsToAdd)
        {
            // Works on a copy of the pin list, so baseComponent's own list is never modified.
            List<NetItemPinAdapter> pins = new List<NetItemPinAdapter>(baseComponent.Pins);
            // pinsToRemove and pinsToAdd cover the whole document, so each is filtered to the pins
            // whose owner component has this component's id.
            foreach (NetItemPinAdapter netItemPinAdapter in pinsToRemove.Where(pinToRemove => pinToRemove.Part.GetOwnerComponent().Id.Equals(baseComponent.Id)))
            {
                pins.Remove(netItemPinAdapter);
            }
            pins.AddRange(pinsToAdd.Where(pinToAdd => pinToAdd.Part.GetOwnerComponent().Id.Equals(baseComponent.Id)));
            // Re-sorting places the appended copies in the order defined by
            // NetItemPinAdapter.Compare, rather than leaving them at the end.
            pins.Sort(NetItemPinAdapter.Compare);
            return new ECOCopies.ComponentAdapterECOCopy(Layer3Id.Create(), baseComponent, pins);
        }
    }
}
