/*
 * Builds one BlanketAdapter for every blanket of every schematic, repeated for each hierarchy path
 * on which that schematic appears, and fills it from lookups that the caller has already built for
 * sheet symbols, connection lines and net items. CollectBlanketAdapters does all the work. The
 * getters return the same live collections it fills, so they stay empty until it has run. Results
 * come out two ways: as one flat list, and grouped under a key made of the schematic id and the
 * hierarchy path.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class BlanketAdaptersCollector
    {
        private readonly CompiledData compiledData;
        private readonly ProjectHierarchies hierarchies;
        /// <summary>
        /// Not called here; handed unchanged to every BlanketAdapter so the adapter can resolve an
        /// id and path to its DocumentAdapter.
        /// </summary>
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;
        private readonly List<BlanketAdapter> blanketAdapters = new List<BlanketAdapter>();
        /// <summary>
        /// Only schematic and path pairs that hold at least one blanket get an entry, so a missing
        /// key means no blankets rather than an empty list.
        /// </summary>
        private readonly Dictionary<HierarchyObjId, List<BlanketAdapter>> schematicHIdToBlanketsList = new Dictionary<HierarchyObjId, List<BlanketAdapter>>();

        public BlanketAdaptersCollector(CompiledData compiledData, Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
        {
            this.compiledData = compiledData;
            this.hierarchies = this.compiledData.Hierarchies;
            this.documentsProvider = documentsProvider;
        }

        /// <summary>
        /// Returns the collector's own list, not a copy, so later calls to CollectBlanketAdapters
        /// change what earlier callers see.
        /// </summary>
        public IReadOnlyList<BlanketAdapter> GetBlanketAdapters()
        {
            return this.blanketAdapters;
        }

        public IReadOnlyDictionary<HierarchyObjId, List<BlanketAdapter>> GetSchematicHIdToBlanketsList()
        {
            return this.schematicHIdToBlanketsList;
        }

        /// <summary>
        /// The four lookups are only read. Any adapter whose key is absent from them is simply left
        /// out of the blanket, so this method never fails on a missing entry.
        /// </summary>
        public void CollectBlanketAdapters(
            IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters,
            IReadOnlyDictionary<HierarchyObjId, List<LineAdapter>> connectionHIdToLines,
            IReadOnlyDictionary<HierarchyObjId, List<NetItemAdapter>> blanketHIdToPins,
            IReadOnlyDictionary<HierarchyObjId, List<NetItemAdapter>> blanketHIdToNetItems)
        {
            foreach (SchematicData schematicData in this.compiledData.Project.Schematics.Values)
            {
                foreach (HierarchyPath hierarchyPath in this.hierarchies.GetAllHierarchy(schematicData.Id))
                {
                    // Created on the first blanket so that schematics without blankets add no
                    // entry. Dictionary.Add throws on a repeated key, so a second call on the same
                    // instance throws once it reaches a schematic with blankets.
                    List<BlanketAdapter> schematicBlanketAdapters = null;
                    foreach (Blanket blanket in schematicData.GetBlankets())
                    {
                        if (schematicBlanketAdapters == null)
                        {
                            schematicBlanketAdapters = new List<BlanketAdapter>();
                            this.schematicHIdToBlanketsList.Add(new HierarchyObjId(schematicData.Id, hierarchyPath), schematicBlanketAdapters);
                        }

                        // Gets a fresh Layer3Id for each blanket and path pair, so a blanket whose
                        // schematic is used on three paths yields three separate adapters.
                        BlanketAdapter blanketAdapter = new BlanketAdapter(Layer3Id.Create(), blanket, hierarchyPath, this.documentsProvider);
                        this.blanketAdapters.Add(blanketAdapter);
                        schematicBlanketAdapters.Add(blanketAdapter);

                        CollectSheetSymbols(blanketAdapter, blanket, schematicData, hierarchyPath, sheetSymbolAdapters);
                        CollectLines(blanketAdapter, blanket, hierarchyPath, connectionHIdToLines);
                        CollectNetItems(blanketAdapter, blanket, hierarchyPath, blanketHIdToPins, blanketHIdToNetItems);
                    }
                }
            }
        }

        private static void CollectSheetSymbols(
            BlanketAdapter blanketAdapter,
            Blanket blanket,
            SchematicData schematicData,
            HierarchyPath hierarchyPath,
            IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters)
        {
            // Sheet symbols are read from the schematic by id because the blanket stores only
            // their ids.
            foreach (Layer2Id sheetSymbolId in blanket.GetSheetSymbolsIds())
            {
                SheetSymbol sheetSymbol = schematicData.GetObject<SheetSymbol>(sheetSymbolId);
                HierarchyObjId originalHId = new HierarchyObjId(sheetSymbolId, hierarchyPath);
                Melnotro.Sch.Core.Model.RepeatsNames names = Melnotro.Sch.Core.Model.RepeatsNames.Create(sheetSymbol.GetDesignator());

                // A repeated designator expands to one channel per repeat. If the names report
                // IsRepeat with Count 4, channels 0 to 3 are looked up; otherwise only channel 0
                // is.
                int count = names.IsRepeat ? names.Count : 1;
                for (int i = 0; i < count; i++)
                {
                    // A channel that has no adapter in the lookup is skipped without error.
                    if (sheetSymbolAdapters.TryGetValue(new ChannelHierarchyObjId(originalHId, i), out SheetSymbolAdapter adapter))
                    {
                        blanketAdapter.AddSheetSymbol(adapter);
                    }
                }
            }

            // Sorting runs once, after every symbol has been added, rather than once per insert.
            blanketAdapter.SortSheetSymbols();
        }

        private static void CollectLines(
            BlanketAdapter blanketAdapter,
            Blanket blanket,
            HierarchyPath hierarchyPath,
            IReadOnlyDictionary<HierarchyObjId, List<LineAdapter>> connectionHIdToLines)
        {
            foreach (Layer2Id connectionId in blanket.GetConnectionsIds())
            {
                if (connectionHIdToLines.TryGetValue(new HierarchyObjId(connectionId, hierarchyPath), out List<LineAdapter> lines))
                {
                    blanketAdapter.AddLines(lines);
                }
            }

            // Lines from all connections are merged first and then sorted together.
            blanketAdapter.SortLines();
        }

        private static void CollectNetItems(
            BlanketAdapter blanketAdapter,
            Blanket blanket,
            HierarchyPath hierarchyPath,
            IReadOnlyDictionary<HierarchyObjId, List<NetItemAdapter>> blanketHIdToPins,
            IReadOnlyDictionary<HierarchyObjId, List<NetItemAdapter>> blanketHIdToNetItems)
        {
            // Pins and other net items are keyed by the blanket's own id and path. Pins are added
            // before the other net items.
            if (blanketHIdToPins.TryGetValue(new HierarchyObjId(blanket.Id, hierarchyPath), out List<NetItemAdapter> librarySymbolPins))
            {
                blanketAdapter.AddNetItems(librarySymbolPins);
            }

            if (blanketHIdToNetItems.TryGetValue(new HierarchyObjId(blanket.Id, hierarchyPath), out List<NetItemAdapter> netItems))
            {
                blanketAdapter.AddNetItems(netItems);
            }
        }
    }
}
