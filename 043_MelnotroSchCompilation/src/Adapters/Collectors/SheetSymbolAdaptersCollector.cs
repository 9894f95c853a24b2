/*
 * Creates one sheet symbol adapter for each channel instance of each sheet symbol, at each
 * hierarchy path of the schematic that holds it. Each adapter is stored in two maps: by
 * channel-level id, and in a list per schematic instance. For every instance it resolves the child
 * documents at the hierarchy path below that channel and links them back to the adapter.
 * CollectSheetSymbolAdapters fills both maps and must run before the getters are useful; the
 * getters return the live dictionaries.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class SheetSymbolAdaptersCollector
    {
        private readonly ProjectAdapter projectAdapter;
        private readonly CompiledData compiledData;
        private readonly ProjectHierarchies hierarchies;
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;

        /// <summary>
        /// The collection of SheetSymbol objects who have channel hierarchy, describes individual symbol instances
        /// </summary>
        private readonly Dictionary<ChannelHierarchyObjId, SheetSymbolAdapter> sheetSymbolAdapters = new Dictionary<ChannelHierarchyObjId, SheetSymbolAdapter>();
        /// <summary>
        /// Key is a schematic at one hierarchy path. The value holds that instance's sheet symbol
        /// adapters, sorted by SheetSymbolAdapter.Compare once collection ends.
        /// </summary>
        private readonly Dictionary<HierarchyObjId, List<SheetSymbolAdapter>> schematicHIdToSheetSymbolsList = new Dictionary<HierarchyObjId, List<SheetSymbolAdapter>>();

        public SheetSymbolAdaptersCollector(ProjectAdapter projectAdapter,
                                            CompiledData compiledData,
                                            Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
        {
            this.projectAdapter = projectAdapter;
            this.compiledData = compiledData;
            this.hierarchies = compiledData.Hierarchies;
            this.documentsProvider = documentsProvider;
        }

        /// <summary>
        /// Empty until CollectSheetSymbolAdapters has run.
        /// </summary>
        public IReadOnlyDictionary<ChannelHierarchyObjId, SheetSymbolAdapter> GetSheetSymbolAdapters()
        {
            return sheetSymbolAdapters;
        }
        public IReadOnlyDictionary<HierarchyObjId, List<SheetSymbolAdapter>> GetSchematicHIdToSheetSymbolsList()
        {
            return schematicHIdToSheetSymbolsList;
        }

        public void CollectSheetSymbolAdapters()
        {
            var projectData = compiledData.Project;
            var hierarchyMode = compiledData.HierarchyMode;
            foreach (SchematicData schematic in projectData.Schematics.Values)
            {
                // Schematics with no sheet symbols are skipped, so they get no entry in the
                // per-schematic map.
                var sheetSymbols = schematic.GetSheetSymbols(true).ToList();
                if (sheetSymbols.Count > 0)
                {
                    var schId = schematic.Id;
                    var schematicHierPaths = hierarchies.GetAllHierarchy(schId);
                    foreach (var schematicHierPath in schematicHierPaths)
                    {
                        // Each hierarchy path of the schematic is a separate instance with its own
                        // list. A schematic placed twice therefore gives its sheet symbols twice,
                        // under different paths.
                        var schematicHId = new HierarchyObjId(schId, schematicHierPath);
                        var sheetSymbolAdaptersList = new List<SheetSymbolAdapter>();
                        schematicHIdToSheetSymbolsList.Add(schematicHId, sheetSymbolAdaptersList);
                        foreach (var sheetSymbol in sheetSymbols)
                        {
                            var projectStructure = projectAdapter.ProjectStructure;
                            var schematicIds = projectStructure.GetSchematicIdsOfSheetSymbol(sheetSymbol.Id).ToList();
                            var sheetSymbolDesignator = sheetSymbol.GetDesignator();
                            // The designator is parsed for a repeat. For a plain symbol the
                            // channel names are the source document names themselves.
                            var sourceDocumentsInfo = RepeatsNames.Create(sheetSymbolDesignator);
                            var sourceDocuments = sourceDocumentsInfo.GetNames().ToList();
                            // Channel names are built only for repeated symbols, using the schema
                            // entry of the first schematic the symbol refers to. FirstOrDefault
                            // gives the default id when there is none.
                            var channelsInfo = sourceDocumentsInfo.IsRepeat
                                ? ChannelsNames.Create(sheetSymbolDesignator, sheetSymbol.Id, projectStructure.GetSchematicEntry(schematicIds.FirstOrDefault()))
                                : null;
                            var channels = (!sourceDocumentsInfo.IsRepeat ? sourceDocuments : channelsInfo.GetNames()).ToList();
                            var sheetSymbolId = new HierarchyObjId(sheetSymbol.Id, schematicHierPath);
                            // index walks the source documents and also indexes channels, so the
                            // two lists are expected to line up one to one.
                            for (int index = 0; index < sourceDocuments.Count; index++)
                            {
                                var channelFullDesignator = ConnectionSignalUtils.GetSheetSymbolFullDesignator(sheetSymbol, index, schematicHierPath,
                                                                                                               hierarchies, projectData);
                                // The path below this channel is used to resolve the child
                                // documents for this particular instance.
                                var hierDown = schematicHierPath.MoveDownIfPossible(hierarchyMode, sheetSymbol, channels[index]);
                                // One document is resolved per child schematic id. The provider
                                // may return null, which the null-conditional call below allows
                                // for.
                                var sheetSymbolDocuments = schematicIds.Select(id => documentsProvider(id, hierDown)).ToList();
                                var sheetSymbolAdapter = new SheetSymbolAdapter(Layer3Id.Create(),
                                                                                sheetSymbol,
                                                                                schematicHierPath,
                                                                                projectData,
                                                                                sourceDocuments[index],
                                                                                channelFullDesignator,
                                                                                sheetSymbolDocuments,
                                                                                sourceDocumentsInfo.IsRepeat,
                                                                                documentsProvider);
                                // Each resolved child document records this adapter as a parent,
                                // linking the hierarchy in both directions.
                                sheetSymbolDocuments.ForEach((DocumentAdapter doc) => doc?.AddParentSheetSymbol(sheetSymbolAdapter));
                                // The channel index tells apart the instances of one symbol at the
                                // same path, e.g. indices 0 to 3 for a symbol repeated four times.
                                var channelHId = new ChannelHierarchyObjId(sheetSymbolId, index);
                                sheetSymbolAdapters.Add(channelHId, sheetSymbolAdapter);
                                sheetSymbolAdaptersList.Add(sheetSymbolAdapter);
                            }
                        }
                    }
                }
            }

            SortCollections();
        }

        /// <summary>
        /// Only the per-schematic lists are sorted; the channel-keyed dictionary has no order.
        /// </summary>
        private void SortCollections()
        {
            foreach (var value in schematicHIdToSheetSymbolsList.Values)
            {
                value.Sort(SheetSymbolAdapter.Compare);
            }
        }
    }
}
