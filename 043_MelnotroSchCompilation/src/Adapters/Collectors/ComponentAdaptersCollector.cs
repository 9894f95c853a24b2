/*
 * Builds component, part and pin adapters from part infos and keeps them in three lists that the
 * getters expose. The per-sheet CollectComponentAdapters reuses a component's existing sub-part
 * adapters, keeps those on one schematic and hierarchy path, and ties them to the physical owner
 * document. The grouped overload instead builds a new adapter per sub-part through Build, which
 * also registers pins by id, and hands each part to its owner document. It then merges pins and
 * calls SortCollections. That sort has to run before SetupChannelOffset, because offsets follow
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public partial class ComponentAdaptersCollector : BaseAdaptersCollector
    {
        /// <summary>
        /// Appended to by both CollectComponentAdapters overloads; only the grouped overload sorts
        /// it.
        /// </summary>
        private readonly List<ComponentAdapter> componentAdapters = new List<ComponentAdapter>();

        private readonly List<PartAdapter> partAdapters = new List<PartAdapter>();

        /// <summary>
        /// Keyed by pin id; when two parts carry the same pin id, the first adapter registered is
        /// the one kept here.
        /// </summary>
        private readonly Dictionary<Layer3Id, NetItemPinAdapter> pinAdapters = new Dictionary<Layer3Id, NetItemPinAdapter>();

        private readonly DocumentBaseAdapter ownerDocument;

        /// <summary>
        /// Resolves the document for a schematic id and hierarchy path; the grouped overload throws
        /// when it returns null.
        /// </summary>
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;

        public ComponentAdaptersCollector(
          ProjectAdapter projectAdapter,
          CompiledData compiledData,
          DocumentBaseAdapter ownerDocument,
          Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
          : base(projectAdapter, compiledData)
        {
            this.ownerDocument = ownerDocument;
            this.documentsProvider = documentsProvider;
        }

        public IReadOnlyList<ComponentAdapter> GetComponentAdapters() => componentAdapters;

        /// <summary>
        /// Builds a new dictionary on every call, and ToDictionary throws if two component adapters
        /// share an Id.
        /// </summary>
        public IReadOnlyDictionary<Layer3Id, ComponentAdapter> GetComponentAdaptersMap() => componentAdapters.ToDictionary(adapter => adapter.Id, adapter => adapter);

        public IReadOnlyList<PartAdapter> GetPartAdapters() => partAdapters;

        public IReadOnlyDictionary<Layer3Id, NetItemPinAdapter> GetPinAdapters() => pinAdapters;

        public void CollectComponentAdapters(
          IEnumerable<ComponentAdapter> components,
          Layer2Id schematicId,
          HierarchyPath hierarchyPath)
        {
            // Only a physical owner document is handled; for any other owner the call does
            // nothing.
            if (!(ownerDocument is DocumentPhysicalAdapter ownerPhysicalDocument))
                return;
            // Every component built in this call resolves to the same physical document, whatever
            // ids the delegate is given.
            Func<Layer2Id, HierarchyPath, DocumentAdapter> docProvider = (schId, hierPath) => ownerPhysicalDocument;
            foreach (ComponentAdapter component in components)
            {
                List<PartAdapter> subPartsOfSheet = new List<PartAdapter>();
                foreach (PartAdapter subPart in component.SubParts)
                {
                    IPartInfo partInfo = subPart.PartInfo;
                    // Keeps only the sub-parts placed on the requested schematic at exactly the
                    // requested hierarchy path.
                    if (schematicId.Equals(partInfo.Part.GetSchematicId()) && partInfo.HierarchyPath.Equals(hierarchyPath))
                        subPartsOfSheet.Add(subPart);
                }
                // For a multi-part component this yields a fresh info with a new id holding only
                // this sheet's sub-parts; other infos pass through unchanged.
                IPartInfo orCreatePartInfo = GetOrCreatePartInfo(component.PartInfo, subPartsOfSheet);
                // Components with no sub-part on this sheet are skipped, so the info made above is
                // discarded.
                if (subPartsOfSheet.Count != 0)
                {
                    // No new pin adapters are made here; the pins come from the Pins lists already
                    // on the reused sub-part adapters.
                    ComponentAdapter componentAdapter = new ComponentAdapter(orCreatePartInfo.Id, orCreatePartInfo, docProvider, CollectPinsFromSubParts(subPartsOfSheet), subPartsOfSheet, TopSchematicNameProvider, ownerPhysicalDocument);
                    componentAdapters.Add(componentAdapter);
                }
            }
        }

        /// <summary>
        /// Copies the full designator info, so the new multi-part info keeps the designator but
        /// lists only the given sub-parts.
        /// </summary>
        private IPartInfo GetOrCreatePartInfo(IPartInfo partInfo, List<PartAdapter> subParts)
        {
            if (!(partInfo is MultiPartInfo multiPartInfo))
                return partInfo;
            MultiPartInfo newMultiPartInfo = new MultiPartInfo(Layer3Id.Create(), new PartFullDesignatorInfo(multiPartInfo.FullDesignatorInfo));
            subParts.ForEach(subPart => newMultiPartInfo.AddSubPart(subPart.PartInfo as PartInfo));
            return newMultiPartInfo;
        }

        public void CollectComponentAdapters(IEnumerable<List<IPartInfo>> parts)
        {
            // Shared by all groups, so each schematic and path pair asks the provider once and
            // every owner document is later sorted.
            Dictionary<HierarchyObjId, DocumentAdapter> partsOwnerDocuments = new Dictionary<HierarchyObjId, DocumentAdapter>();
            foreach (List<IPartInfo> partsGroup in parts)
            {
                // The inner method is a lazy iterator; enumerating it here is what builds and
                // registers the adapters.
                foreach (ComponentAdapter componentAdapter in CollectComponentAdapters(partsGroup, partsOwnerDocuments))
                    componentAdapters.Add(componentAdapter);
            }
            SortCollections(partsOwnerDocuments);
        }

        private IEnumerable<ComponentAdapter> CollectComponentAdapters(
          List<IPartInfo> parts,
          Dictionary<HierarchyObjId, DocumentAdapter> partsOwnerDocuments)
        {
            foreach (IPartInfo part in parts)
            {
                List<PartAdapter> subParts = new List<PartAdapter>();
                foreach (PartInfo subPart in part.GetSubParts())
                {
                    // Alternate parts without a component definition are skipped; every other
                    // sub-part becomes an adapter.
                    if (!(subPart is AlternatePartInfo alternatePart) || alternatePart.HasComponentDefinition)
                    {
                        PartAdapter partAdapter = Build(subPart);
                        subParts.Add(partAdapter);
                        partAdapters.Add(partAdapter);
                        HierarchyObjId hierarchyObjId = new HierarchyObjId(subPart.Part.GetSchematicId(), subPart.HierarchyPath);
                        // A null result is cached as well, so every later sub-part with the same
                        // key also hits the exception below.
                        if (!partsOwnerDocuments.TryGetValue(hierarchyObjId, out DocumentAdapter documentAdapter))
                            partsOwnerDocuments.Add(hierarchyObjId, documentAdapter = documentsProvider(subPart.Part.GetSchematicId(), subPart.HierarchyPath));
                        if (documentAdapter == null)
                            throw new ArgumentException(string.Format("DocumentAdapter with ID = {0} in Path = {1} doesn't exist in ProjectAdapter.", subPart.Part.GetSchematicId(), subPart.HierarchyPath));
                        documentAdapter.AddPartAdapter(partAdapter);
                    }
                }
                if (subParts.Count != 0)
                {
                    List<NetItemPinAdapter> pinsFromSubParts = CollectPinsFromSubParts(subParts);
                    // The owner document is looked up from the first sub-part each time the
                    // delegate runs; the delegate's own arguments are ignored.
                    ComponentAdapter componentAdapter = new ComponentAdapter(part.Id, part, (schId, hierPath) => GetOwnerDocument(subParts[0]), pinsFromSubParts, subParts, TopSchematicNameProvider, ownerDocument);
                    yield return componentAdapter;
                }
            }
        }

        private void SortCollections(
          Dictionary<HierarchyObjId, DocumentAdapter> partsOwnerDocuments)
        {
            partAdapters.Sort(PartAdapter.Compare);
            foreach (DocumentAdapter documentAdapter in partsOwnerDocuments.Values)
                documentAdapter.SortPartAdapters();
            // Offsets are assigned in PartAdapter.Compare order, and only then is the final order
            // with alternate parts inverted applied.
            componentAdapters.Sort(PartAdapter.Compare);
            SetupChannelOffset(componentAdapters);
            componentAdapters.Sort(PartAdapter.CompareWithAlternatePartsInInvertedOrder);
        }

        private string TopSchematicNameProvider(IPartInfo info)
        {
            // An empty top id means the part's own schematic name is used; otherwise the name of
            // the schematic behind the top id's core object is used.
            Layer2Id topId = info.HierarchyPath.GetTopId();
            ProjectData projectData = ProjectAdapter.ProjectData;
            return topId.Equals(Layer2Id.Empty) ? info.Part.GetSchematic(ProjectAdapter.Schematics).GetName() : projectData.GetCoreObject(topId).GetSchematic(ProjectAdapter.Schematics).GetName();
        }

        private DocumentAdapter GetOwnerDocument(PartAdapter partAdapter) => documentsProvider(partAdapter.PartInfo.Part.GetSchematicId(), partAdapter.PartInfo.HierarchyPath);

        /// <summary>
        /// Each document keeps a counter that rises once per component, not per sub-part. For
        /// example, if component A has sub-parts on D1 and D2, both get offset 0. If B then sits on
        /// D1 and D3, its D1 sub-part gets 1 and its D3 sub-part gets 0.
        /// </summary>
        private void SetupChannelOffset(List<ComponentAdapter> componentAdapters)
        {
            Dictionary<Layer3Id, int> docToLastUsedOffset = new Dictionary<Layer3Id, int>();
            foreach (ComponentAdapter componentAdapter in componentAdapters)
            {
                Dictionary<Layer3Id, List<PartAdapter>> docToSubParts = new Dictionary<Layer3Id, List<PartAdapter>>();
                foreach (PartAdapter subPart in componentAdapter.SubParts)
                {
                    DocumentAdapter ownerDocument = GetOwnerDocument(subPart);
                    // Sub-parts whose owner document is null share the Empty key and therefore one
                    // counter.
                    Layer3Id key = ownerDocument?.Id ?? Layer3Id.Empty;
                    if (!docToSubParts.TryGetValue(key, out List<PartAdapter> partAdapterList))
                    {
                        partAdapterList = new List<PartAdapter>();
                        docToSubParts.Add(key, partAdapterList);
                    }
                    partAdapterList.Add(subPart);
                }
                foreach (KeyValuePair<Layer3Id, List<PartAdapter>> keyValuePair in docToSubParts)
                {
                    Layer3Id key = keyValuePair.Key;
                    List<PartAdapter> value = keyValuePair.Value;
                    int num;
                    if (!docToLastUsedOffset.TryGetValue(key, out num))
                    {
                        num = 0;
                        docToLastUsedOffset.Add(key, num);
                    }
                    foreach (PartAdapter partAdapter in value)
                        partAdapter.SetChannelOffset(num);
                    docToLastUsedOffset[key] = num + 1;
                }
            }
        }

        private PartAdapter Build(PartInfo part)
        {
            // Alternate part infos get an AlternatePartAdapter; all others get a plain
            // PartAdapter.
            PartAdapter partAdapter1 = part is AlternatePartInfo alternatePartInfo ? new AlternatePartAdapter(alternatePartInfo.Id, alternatePartInfo, documentsProvider) : new PartAdapter(part.Id, part, documentsProvider, null);
            foreach (PinInfo pin in part.GetPins())
            {
                NetItemPinAdapter objectAdapter = new NetItemPinAdapter(pin.Id, pin.HierarchyPath, pin, documentsProvider, NetItemsIdsProvider.GetIdWithMultiChannelPart, partAdapter1, pin.Value.SchData.GetElectrical());
                // A repeated pin id keeps its first map entry, but the new adapter is still added
                // to this part.
                if (!pinAdapters.ContainsKey(pin.Id))
                    pinAdapters.Add(pin.Id, objectAdapter);
                partAdapter1.AddPin(objectAdapter);
                CheckIfIsPartOfBlankets(objectAdapter, ((PinBase) pin.Value).Location, new Melnotro.Sch.Core.Design.Point?());
            }
            partAdapter1.Pins.Sort(NetItemPinAdapter.Compare);
            return partAdapter1;
        }

        private List<NetItemPinAdapter> CollectPinsFromSubParts(
          List<PartAdapter> subParts)
        {
            List<NetItemPinAdapter> pins = new List<NetItemPinAdapter>();
            HashSet<int> subPartsIds = new HashSet<int>();
            foreach (PartAdapter subPart in subParts)
            {
                pins.AddRange(subPart.Pins);
                subPartsIds.Add(subPart.PartInfo.Part.CurrentPartId);
            }
            // When the part defines more parts than were collected, AddUnusedPins gets the last
            // sub-part, the part ids already used, and the pin list. Callers only pass non-empty
            // lists, since First would throw.
            if (subParts.First().PartInfo.Part.GetPartsCount() > subParts.Count)
                AddUnusedPins(subParts.Last(), subPartsIds, pins);
            // Sorting must come first, because the merge only compares a pin with the consecutive
            // pins that share its id.
            pins.Sort(NetItemPinAdapter.Compare);
            MergeCommonPins(pins);
            return pins;
        }

        /// <summary>
        /// Consider sorted pins A(net X), A(net X), B. Index 0 starts a run, index 1 has the same
        /// id and the same signal, so it is marked duplicate and queued for removal. The run stops
        /// at B. A signal id counts as matching when both sides are null.
        /// </summary>
        private void MergeCommonPins(List<NetItemPinAdapter> pins)
        {
            List<int> pinsToRemove = null;
            void AddPinToRemove(int pinIdx)
            {
                if (pinsToRemove == null)
                    pinsToRemove = new List<int>();
                pinsToRemove.Add(pinIdx);
            }
            // The last pin never starts a run, because it has no later pin to compare with.
            for (int index = 0; index < pins.Count - 1; ++index)
            {
                NetItemPinAdapter pin1 = pins[index];
                // A pin already marked as a duplicate does not start its own run.
                if (!pin1.IsDuplicate)
                {
                    int nextIndex = index + 1;
                    NetItemPinAdapter pin2 = pins[nextIndex];
                    // The alphanumeric comparison decides when two pins share an id, so a run
                    // lasts while the ids compare equal.
                    while (AlphaNumericComparatorFast.Instance.Compare(pin1.DM_Id(), pin2.DM_Id()) == 0)
                    {
                        if (pin1.Info.GlobalSignal?.Id == pin2.Info.GlobalSignal?.Id || pin1.Info.LocalSignal?.Id == pin2.Info.LocalSignal?.Id)
                        {
                            AddPinToRemove(nextIndex);
                            pin2.IsDuplicate = true;
                        }
                        ++nextIndex;
                        if (nextIndex == pins.Count)
                            break;
                        pin2 = pins[nextIndex];
                    }
                }
            }
            if (pinsToRemove == null)
                return;
            // Two runs can list the same pin, so each index is removed once. Removing from the
            // highest index down keeps the lower indices still to remove valid.
            foreach (int index in pinsToRemove.Distinct().OrderByDescending(pinIdx => pinIdx))
                pins.RemoveAt(index);
        }
    }
}
