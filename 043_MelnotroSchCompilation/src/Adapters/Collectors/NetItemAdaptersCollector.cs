/*
 * Builds net-item adapters from the recorded occurrences of net labels, cross-sheet connectors,
 * ports, power objects, sheet entries, directives and harness entries, and sorts them into active
 * and removed sets. CollectNetItemAdapters must run first. It needs the sheet symbol and harness
 * connector adapter maps, because sheet entries and harness entries are attached to their owners
 * during collection; the getters then expose the results. A port with a linked sheet entry, or a
 * sheet entry with a linked port, goes into the removed set, and every other collected item goes
 * into the active set. Both sets are also grouped by schematic and hierarchy path, except items
 * from bus signals. Those items' ids are kept aside so RemoveNetItemAdaptersFromBusSignals can
 * drop them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Sch.Compilation.Extensions;
using Melnotro.Sch.Compilation.ModelUtils;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    /// <summary>
    /// Nothing is cleared between runs, so a second CollectNetItemAdapters call on the same
    /// instance would re-add existing occurrence ids and make Dictionary.Add throw.
    /// </summary>
    public class NetItemAdaptersCollector : BaseAdaptersCollector
    {
        private readonly CompiledData compiledData;
        private readonly DocumentBaseAdapter ownerDocument;
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;

        /// <summary>
        /// Keyed by occurrence id. It still holds bus-signal items until
        /// RemoveNetItemAdaptersFromBusSignals runs.
        /// </summary>
        private readonly Dictionary<Layer3Id, NetItemAdapter> netItemAdapters = new Dictionary<Layer3Id, NetItemAdapter>();
        /// <summary>
        /// Groups active items by schematic plus hierarchy path. Bus-signal items are never put
        /// here, so they need no removal from these lists.
        /// </summary>
        private readonly Dictionary<HierarchyObjId, IDMObjectsList> schematicHIdToNetItemsList = new Dictionary<HierarchyObjId, IDMObjectsList>();
        /// <summary>
        /// Ids of active items that came from bus signals, recorded during collection so they can
        /// be removed from netItemAdapters in a later step.
        /// </summary>
        private readonly List<Layer3Id> netItemsFromBusSignalsIds = new List<Layer3Id>();

        /// <summary>
        /// Holds hierarchical ports and sheet entries, that is, items that have a counterpart
        /// across the hierarchy boundary.
        /// </summary>
        private readonly Dictionary<Layer3Id, NetItemAdapter> removedNetItemAdapters = new Dictionary<Layer3Id, NetItemAdapter>();
        private readonly Dictionary<HierarchyObjId, IDMObjectsList> schematicHIdToRemovedNetItemsList = new Dictionary<HierarchyObjId, IDMObjectsList>();
        private readonly List<Layer3Id> removedNetItemsFromBusSignalsIds = new List<Layer3Id>();

        /// <summary>
        /// Null until CollectNetItemAdapters assigns it. The sheet entry step reads it both for
        /// owner lookup and for sorting.
        /// </summary>
        private IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters;
        private IReadOnlyDictionary<HierarchyObjId, HarnessConnectorAdapter> harnessConnectorAdapters;

        public NetItemAdaptersCollector(
            ProjectAdapter projectAdapter, 
            CompiledData compiledData, 
            DocumentBaseAdapter ownerDocument,
            Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider) : base(projectAdapter, compiledData)
        {
            this.compiledData = compiledData;
            this.ownerDocument = ownerDocument;
            this.documentsProvider = documentsProvider;
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so a later
        /// RemoveNetItemAdaptersFromBusSignals call changes what earlier callers see.
        /// </summary>
        public IReadOnlyDictionary<Layer3Id, NetItemAdapter> GetNetItemAdapters()
        {
            return netItemAdapters;
        }

        public IReadOnlyDictionary<HierarchyObjId, IDMObjectsList> GetSchematicHIdToNetItemsList()
        {
            return schematicHIdToNetItemsList;
        }

        public IReadOnlyDictionary<Layer3Id, NetItemAdapter> GetRemovedNetItemAdapters()
        {
            return removedNetItemAdapters;
        }

        public IReadOnlyDictionary<HierarchyObjId, IDMObjectsList> GetSchematicHIdToRemovedNetItemsList()
        {
            return schematicHIdToRemovedNetItemsList;
        }

        /// <summary>
        /// Call this before the getters or the bus-signal removal. Each occurrence kind is
        /// processed by its own method, and each feeds the shared dictionaries through AddNetItem
        /// or AddRemovedNetItem.
        /// </summary>
        public void CollectNetItemAdapters(
            IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters,
            IReadOnlyDictionary<HierarchyObjId, HarnessConnectorAdapter> harnessConnectorAdapters)
        {
            this.sheetSymbolAdapters = sheetSymbolAdapters;
            this.harnessConnectorAdapters = harnessConnectorAdapters;
            // Every collection step reads from this one occurrences collector.
            ObjectsOccurrencesCollector objectsOccurrences = compiledData.GetObjectsOccurrencesCollector();

            CollectNetItemLabelAdapters(objectsOccurrences.GetNetLabelsOccurrences());
            CollectNetItemCrossSheetAdapters(objectsOccurrences.GetCrossSheetsOccurrences());
            CollectNetItemPortAdapters(objectsOccurrences.GetPortsOccurrences());
            CollectNetItemPowerObjectAdapters(objectsOccurrences.GetPowerObjectsOccurrences());
            // The sheet entry step is the one that dereferences sheetSymbolAdapters, and the
            // harness entry step below dereferences harnessConnectorAdapters. Both fields must
            // therefore be assigned first, as done above.
            CollectNetItemSheetEntryAdapters(objectsOccurrences.GetSheetEntriesOccurrences());
            CollectNetItemDirectiveAdapters(objectsOccurrences.GetDirectiveObjectsOccurrences());
            CollectNetItemHarnessEntryAdapters(objectsOccurrences.GetHarnessEntriesOccurrences());

            // Flattened documents get object links between removed ports and sheet entries, after
            // all kinds are collected. In logical mode, the port and sheet entry steps instead
            // store ids and switch the documents provider.
            if (ownerDocument is DocumentFlattenedAdapter)
            {
                LinkPortsWithSheetEntries();
            }
        }

        public void RemoveNetItemAdaptersFromBusSignals()
        {
            // Only the flat id-keyed dictionaries need pruning, since bus-signal items never
            // entered the per-schematic lists. Dictionary.Remove returns false for a missing id,
            // so repeating the call does no harm.
            netItemsFromBusSignalsIds.ForEach(netItemId => netItemAdapters.Remove(netItemId));
            removedNetItemsFromBusSignalsIds.ForEach(removedNetItemId => removedNetItemAdapters.Remove(removedNetItemId));
        }

        private void CollectNetItemLabelAdapters(IEnumerable<ObjectInfo> netLabelsOccurrences)
        {
            foreach (ObjectInfo objectOccurrence in netLabelsOccurrences)
            {
                // Occurrences whose value is not a NetLabel are skipped without error. The other
                // collection loops follow the same pattern for their own types.
                if (objectOccurrence.Value is NetLabel netLabel)
                {
                    // The direct cast needs GlobalSignal to be a SignalInfo, or it throws. Each
                    // adapter gets documentsProvider and the multi-channel id function, so ids and
                    // documents are resolved per occurrence.
                    NetItemLabelAdapter netLabelAdapter =  new NetItemLabelAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        netLabel,
                        ((SignalInfo)objectOccurrence.GlobalSignal).Context);
                    AddNetItem(netLabelAdapter, objectOccurrence);
                    CheckIfIsPartOfBlankets(netLabelAdapter, netLabel.Location);
                }
            }
        }

        private void CollectNetItemCrossSheetAdapters(IEnumerable<ObjectInfo> crossSheetsOccurrences)
        {
            foreach (ObjectInfo objectOccurrence in crossSheetsOccurrences)
            {
                if (objectOccurrence.Value is CrossSheetConnector crossSheetConnector)
                {
                    NetItemCrossSheetAdapter netCrossSheetAdapter = new NetItemCrossSheetAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        crossSheetConnector);
                    AddNetItem(netCrossSheetAdapter, objectOccurrence);
                    CheckIfIsPartOfBlankets(netCrossSheetAdapter, crossSheetConnector.Location);
                }
            }
        }

        private void CollectNetItemPortAdapters(IEnumerable<PortInfo> portsOccurrences)
        {
            foreach (PortInfo objectOccurrence in portsOccurrences)
            {
                if (objectOccurrence.Value is Port port)
                {
                    // The port's schematic is looked up so the harness check below can inspect
                    // connections on that sheet.
                    SchematicData portSchematic = port.GetSchematic(ProjectAdapter.Schematics);
                    // The electrical type comes from the port's IO type, adjusted by whether any
                    // of its pins connects to a harness.
                    var portPinElectrical = port.SchData.GetIOType().ConvertToPinElectrical(port.GetPinsBase(false).IsAnyConnectedToHarness(portSchematic));
                    NetItemPortAdapter netPortAdapter = new NetItemPortAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        portPinElectrical,
                        port,
                        ((SignalInfo)objectOccurrence.GlobalSignal).Context);
                    // Only the first linked sheet entry is used. Its presence alone decides
                    // whether the port is active or removed.
                    SheetEntry linkedSheetEntry = StructureNavigator.GetSheetEntriesOfPort(port, ProjectAdapter.ProjectStructure, ProjectAdapter.Schematics).FirstOrDefault();
                    if (linkedSheetEntry == null)
                    {
                        AddNetItem(netPortAdapter, objectOccurrence);
                    }
                    else
                    {
                        // linkedSheetEntry != null means that it's hierarchical 
                        // Port so we consider it as a removed hierarchical Port

                        AddRemovedNetItem(netPortAdapter, objectOccurrence);

                        // In logical mode, the port records the sheet entry's id and schematic,
                        // and it resolves documents through the logical document adapters instead
                        // of documentsProvider.
                        if (ownerDocument is DocumentLogicalAdapter)
                        {
                            // any Port is specific to logical mode
                            netPortAdapter.SetLinkedSheetEntryId(linkedSheetEntry.Id);
                            netPortAdapter.SetLinkedSchematicId(linkedSheetEntry.GetSchematicId());
                            netPortAdapter.SetDocumentsProvider(ProjectAdapter.GetDocumentLogicalAdapter);
                        }
                    }

                    // A port is passed with both pin locations, unlike the other kinds, which pass
                    // a single location.
                    CheckIfIsPartOfBlankets(netPortAdapter, port.GetPin1().Location, port.GetPin2().Location);
                }
            }
        }

        private void CollectNetItemPowerObjectAdapters(IEnumerable<ObjectInfo> powerObjectsOccurrences)
        {
            foreach (ObjectInfo objectOccurrence in powerObjectsOccurrences)
            {
                if (objectOccurrence.Value is PowerObject powerObject)
                {
                    NetItemPowerObjectAdapter netPowerObjectAdapter = new NetItemPowerObjectAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        powerObject);
                    AddNetItem(netPowerObjectAdapter, objectOccurrence);
                    CheckIfIsPartOfBlankets(netPowerObjectAdapter, powerObject.Location);
                }
            }
        }

        private void CollectNetItemSheetEntryAdapters(IEnumerable<SheetEntryInfo> sheetEntriesOccurrences)
        {
            foreach (SheetEntryInfo objectOccurrence in sheetEntriesOccurrences)
            {
                if (objectOccurrence.Value is SheetEntry sheetEntry)
                {
                    SchematicData sheetEntrySchematic = sheetEntry.GetSchematic(ProjectAdapter.Schematics);
                    // Built the same way as the port's electrical type, using the sheet entry's
                    // own harness-connection check.
                    var sheetEntryPinElectrical = sheetEntry.SchData.GetIOType().ConvertToPinElectrical(sheetEntry.IsConnectedToHarness(sheetEntrySchematic));
                    NetItemSheetEntryAdapter netSheetEntryAdapter = new NetItemSheetEntryAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        sheetEntryPinElectrical,
                        sheetEntry);
                    
                    // The lookup depends on the compiled hierarchy mode. Only the first port found
                    // is used.
                    Port linkedPort = StructureNavigator.GetPortsOfSheetEntry(sheetEntry, ProjectAdapter.Schematics, ProjectAdapter.CompiledData.HierarchyMode).FirstOrDefault();
                    if (linkedPort == null)
                    {
                        AddNetItem(netSheetEntryAdapter, objectOccurrence);
                    }
                    else
                    {
                        // if linkedPort != null that's mean that SheetEntry is Hierarchical 
                        // SheetEntry so we consider it as a removed hierarchical SheetEntry

                        AddRemovedNetItem(netSheetEntryAdapter, objectOccurrence);
                    
                        if (ownerDocument is DocumentLogicalAdapter)
                        {
                            // any NetSheetEntry is specific to logical mode
                            netSheetEntryAdapter.SetLinkedPortId(linkedPort.Id);
                            netSheetEntryAdapter.SetLinkedSchematicId(linkedPort.GetSchematicId());
                            netSheetEntryAdapter.SetDocumentsProvider(ProjectAdapter.GetDocumentLogicalAdapter);
                        }
                    }

                    // The blanket check runs whether the entry ended up active or removed.
                    CheckIfIsPartOfBlankets(netSheetEntryAdapter, sheetEntry.Location);

                    // if it isn't part of BusSignal, it is linked to its owner SheetSymbol
                    if (!objectOccurrence.IsObjectFromBusSignal())
                    {
                        // A non-repeated sheet symbol always uses channel 0. For a repeated
                        // symbol, the channel is the position of RepeatValue among the
                        // designator's expanded values. For example, values 1,2,3 with RepeatValue
                        // 3 give index 2. A value missing from the list gives -1, which then fails
                        // the lookup below.
                        int index = 0;
                        if (objectOccurrence.RepeatValue != null)
                        {
                            MultipleNames multipleDesignatorNames = RepeatsNames.Create(sheetEntry.OwnerObject.GetDesignator());
                            index = multipleDesignatorNames.GetValues().ToList().IndexOf((int)objectOccurrence.RepeatValue);
                        }

                        // The key combines the owning sheet symbol's id, this occurrence's
                        // hierarchy path and the channel index, so each channel of a repeated
                        // symbol has its own adapter.
                        var hierarchyId = new ChannelHierarchyObjId(
                            sheetEntry.OwnerObject.Id,
                            objectOccurrence.HierarchyPath,
                            index);

                        // A missing owner is treated as an inconsistency between the collectors
                        // and stops compilation. The message lists every known key so the mismatch
                        // can be compared by hand.
                        if (!sheetSymbolAdapters.TryGetValue(hierarchyId, out SheetSymbolAdapter ownerSheetSymbolAdapter))
                        {
                            var errorBuilder = new StringBuilder();
                            errorBuilder.AppendLine($"SheetSymbolAdapter with ID = {hierarchyId.HierarchyObjId.Id}, HierarchyPath = {hierarchyId.HierarchyObjId.HierarchyPath} & ChannelIndex = {hierarchyId.ChannelIndex} doesn't exist in ProjectAdapter.");
                            errorBuilder.AppendLine();

                            errorBuilder.AppendLine($"SheetEntry's Designator = {sheetEntry.Designator}");
                            errorBuilder.AppendLine($"SheetSymbol's Designator = {sheetEntry.OwnerObject.GetDesignator()}");
                            errorBuilder.AppendLine();

                            errorBuilder.AppendLine("ProjectAdapter's SheetSymbolAdapters:");
                            foreach (var id in sheetSymbolAdapters.Keys)
                            {
                                errorBuilder.AppendLine($"ID:{id.HierarchyObjId.Id}|HierarchyPath:{id.HierarchyObjId.HierarchyPath}|ChannelIndex:{id.ChannelIndex}");
                            }

                            throw new ArgumentException(errorBuilder.ToString());
                        }
                        // The link is two-way: the entry knows its owner and the owner gets the
                        // entry.
                        netSheetEntryAdapter.SetOwnerSheetSymbol(ownerSheetSymbolAdapter);
                        ownerSheetSymbolAdapter.AddSheetEntry(netSheetEntryAdapter);
                    }
                }
            }

            // Sort the SheetEntries of all SheetSymbolAdapters

            foreach (var sheetSymbolAdapter in sheetSymbolAdapters.Values)
            {
                // Sorting runs once, after all entries are added, over every sheet symbol adapter,
                // including those that received no entries.
                sheetSymbolAdapter.SortSheetEntries();
            }
        }

        private void CollectNetItemDirectiveAdapters(IEnumerable<ObjectInfo> directiveObjectsOccurrences)
        {
            foreach (ObjectInfo objectOccurrence in directiveObjectsOccurrences)
            {
                if (objectOccurrence.Value is DirectiveObject directiveObject)
                {
                    NetItemDirectiveAdapter netDirectiveAdapter = new NetItemDirectiveAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        ProjectAdapter,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        directiveObject);
                    AddNetItem(netDirectiveAdapter, objectOccurrence);
                }
            }
        }

        private void CollectNetItemHarnessEntryAdapters(IEnumerable<ObjectInfo> harnessEntriesOccurrences)
        {
            foreach (ObjectInfo objectOccurrence in harnessEntriesOccurrences)
            {
                if (objectOccurrence.Value is HarnessEntry harnessEntry)
                {
                    // One or fewer entries on the harness path gives IO, and more gives passive.
                    // When HarnessEntriesPath is null, null <= 1 evaluates to false, so the result
                    // is passive.
                    TPinElectrical harnessEntrySignalElectrical = objectOccurrence.HarnessEntriesPath?.Count <= 1
                        ? TPinElectrical.eElectricIO
                        : TPinElectrical.eElectricPassive;

                    NetItemHarnessEntryAdapter netHarnessEntryAdapter = new NetItemHarnessEntryAdapter(
                        objectOccurrence.Id,
                        objectOccurrence.HierarchyPath,
                        objectOccurrence,
                        documentsProvider,
                        NetItemsIdsProvider.GetIdWithMultiChannelPart,
                        harnessEntry,
                        harnessEntrySignalElectrical);
                    AddNetItem(netHarnessEntryAdapter, objectOccurrence);
                    CheckIfIsPartOfBlankets(netHarnessEntryAdapter, harnessEntry.Location);

                    // Sets ownerHarnessConnector if it isn't part of BusSignal.

                    if (!objectOccurrence.IsObjectFromBusSignal())
                    {
                        // Harness connectors are keyed without a channel index, unlike sheet
                        // symbols.
                        var hierarchyId = new HierarchyObjId(harnessEntry.OwnerObject.Id, objectOccurrence.HierarchyPath);
                        
                        if (!harnessConnectorAdapters.TryGetValue(hierarchyId, out HarnessConnectorAdapter ownerHarnessConnectorAdapter))
                        {
                            // As with sheet entries, an entry whose owner connector was not
                            // collected aborts the run.
                            throw new ArgumentException($"HarnessConnectorAdapter with ID = {hierarchyId.Id} & HierarchyPath = {hierarchyId.HierarchyPath} doesn't exist in ProjectAdapter.");
                        }
                        netHarnessEntryAdapter.SetOwnerHarnessConnector(ownerHarnessConnectorAdapter);
                        ownerHarnessConnectorAdapter.AddHarnessEntry(netHarnessEntryAdapter);
                    }
                }
            }

            // Sort the HarnessEntries of all HarnessConnectorAdapters

            foreach (var harnessConnectorAdapter in harnessConnectorAdapters.Values)
            {
                // Sorted once, after every harness entry has been attached.
                harnessConnectorAdapter.SortHarnessEntries();
            }
        }

        private void AddNetItem(NetItemAdapter netItemAdapter, ObjectInfo objectOccurrence)
        {
            // The key uses the object's schematic plus the occurrence's hierarchy path, so the
            // same sheet reached through two paths gets two separate lists.
            var schematicId = new HierarchyObjId(objectOccurrence.Value.GetSchematicId(), objectOccurrence.HierarchyPath);

            // Dictionary.Add throws if two occurrences share an id.
            netItemAdapters.Add(objectOccurrence.Id, netItemAdapter);

            if (!objectOccurrence.IsObjectFromBusSignal())
            {
                if (!schematicHIdToNetItemsList.TryGetValue(schematicId, out IDMObjectsList children))
                {
                    // The list is created the first time this schematic and path pair is seen, and
                    // then reused for later items.
                    schematicHIdToNetItemsList.Add(schematicId, children = new IDMObjectsList());
                }

                children.Add(netItemAdapter);
                return;
            }
            // A bus-signal item stays in netItemAdapters for now and is only flagged here for
            // later removal.
            netItemsFromBusSignalsIds.Add(objectOccurrence.Id);
        }

        /// <summary>
        /// Mirrors AddNetItem but writes to the removed-item collections. Only ports and sheet
        /// entries reach this method.
        /// </summary>
        private void AddRemovedNetItem(NetItemAdapter removedNetItemAdapter, ObjectInfo objectOccurrence)
        {
            var schematicId = new HierarchyObjId(objectOccurrence.Value.GetSchematicId(), objectOccurrence.HierarchyPath);

            // An occurrence id already present in the removed set throws here as well.
            removedNetItemAdapters.Add(objectOccurrence.Id, removedNetItemAdapter);

            if (!objectOccurrence.IsObjectFromBusSignal())
            {
                if (!schematicHIdToRemovedNetItemsList.TryGetValue(schematicId, out IDMObjectsList children))
                {
                    schematicHIdToRemovedNetItemsList.Add(schematicId, children = new IDMObjectsList());
                }

                children.Add(removedNetItemAdapter);
                return;
            }
            removedNetItemsFromBusSignalsIds.Add(objectOccurrence.Id);
        }

        private void LinkPortsWithSheetEntries()
        {
            // Filtering by object kind and then casting assumes that every removed item of kind
            // port is a NetItemPortAdapter. A mismatch would make Cast throw during the loop
            // below.
            var netPortAdapters = removedNetItemAdapters.Values.Where(i => i.DM_ObjectKind() == TWorkspaceObjectId.eWO_PORT)
                .Cast<NetItemPortAdapter>();
            var netSheetEntryAdapters = removedNetItemAdapters.Values.Where(i => i.DM_ObjectKind() == TWorkspaceObjectId.eWO_SHEETENTRY)
                .Cast<NetItemSheetEntryAdapter>();

            foreach (NetItemPortAdapter netPortAdapter in netPortAdapters)
            {
                // A port is linked only when its occurrence info names a sheet entry and that
                // sheet entry is itself in the removed set.
                if (netPortAdapter.Info.LinkSheetEntry != null &&
                    removedNetItemAdapters.TryGetValue(netPortAdapter.Info.LinkSheetEntry.Id, out NetItemAdapter sheetEntryAdapter) &&
                    sheetEntryAdapter is NetItemSheetEntryAdapter netSheetEntryAdapter)
                {
                    netPortAdapter.SetLinkedSheetEntry(netSheetEntryAdapter);
                }
            }

            // The reverse direction is checked on its own, so a link can end up set on one side
            // only when the two infos disagree.
            foreach (NetItemSheetEntryAdapter netSheetEntryAdapter in netSheetEntryAdapters)
            {
                if (netSheetEntryAdapter.Info.LinkPort != null &&
                    removedNetItemAdapters.TryGetValue(netSheetEntryAdapter.Info.LinkPort.Id, out NetItemAdapter portAdapter) &&
                    portAdapter is NetItemPortAdapter netPortAdapter)
                {
                    netSheetEntryAdapter.SetLinkedPort(netPortAdapter);
                }
            }
        }
    }
}
