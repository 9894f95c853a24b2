/*
 * Wraps every harness connector of every schematic in a HarnessConnectorAdapter, once per
 * hierarchy path on which that schematic occurs. CollectHarnessConnectorAdapters fills two views:
 * a lookup from connector id and path to the adapter, and per-schematic-and-path lists that are
 * sorted once all adapters exist. The getters hand out these same live collections.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class HarnessConnectorAdaptersCollector
    {
        private readonly CompiledData compiledData;
        private readonly ProjectHierarchies hierarchies;
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;
        /// <summary>
        /// Keyed by connector id plus hierarchy path. A repeated key makes Dictionary.Add throw,
        /// which includes any second call to CollectHarnessConnectorAdapters.
        /// </summary>
        private readonly Dictionary<HierarchyObjId, HarnessConnectorAdapter> harnessConnectorAdapters = new Dictionary<HierarchyObjId, HarnessConnectorAdapter>();
        private readonly Dictionary<HierarchyObjId, List<HarnessConnectorAdapter>> schematicHIdToHarnessConnectorsList = new Dictionary<HierarchyObjId, List<HarnessConnectorAdapter>>();

        public HarnessConnectorAdaptersCollector(CompiledData compiledData, Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
        {
            this.compiledData = compiledData;
            this.hierarchies = this.compiledData.Hierarchies;
            this.documentsProvider = documentsProvider;
        }

        public IReadOnlyDictionary<HierarchyObjId, HarnessConnectorAdapter> GetHarnessConnectorAdapters()
        {
            return this.harnessConnectorAdapters;
        }

        public IReadOnlyDictionary<HierarchyObjId, List<HarnessConnectorAdapter>> GetSchematicHIdToHarnessConnectorsList()
        {
            return this.schematicHIdToHarnessConnectorsList;
        }

        public void CollectHarnessConnectorAdapters()
        {
            foreach (SchematicData schematicData in this.compiledData.Project.Schematics.Values)
            {
                foreach (HierarchyPath hierarchyPath in this.hierarchies.GetAllHierarchy(schematicData.Id))
                {
                    // Created lazily, so a schematic and path pair with no harness connectors gets
                    // no list entry.
                    List<HarnessConnectorAdapter> harnessConnectorAdapters = null;
                    foreach (HarnessConnector harnessConnector in schematicData.GetCoreObjectsByType<HarnessConnector>())
                    {
                        if (harnessConnectorAdapters == null)
                        {
                            harnessConnectorAdapters = new List<HarnessConnectorAdapter>();
                            this.schematicHIdToHarnessConnectorsList.Add(new HierarchyObjId(schematicData.Id, hierarchyPath), harnessConnectorAdapters);
                        }

                        HierarchyObjId hId = new HierarchyObjId(harnessConnector.Id, hierarchyPath);
                        // Each pass over a path creates its own adapter with a new Layer3Id, so a
                        // connector on a schematic reached by two paths yields two adapters.
                        HarnessConnectorAdapter adapter = new HarnessConnectorAdapter(Layer3Id.Create(), harnessConnector, hierarchyPath, this.documentsProvider);
                        this.harnessConnectorAdapters.Add(hId, adapter);
                        harnessConnectorAdapters.Add(adapter);
                    }
                }
            }

            // Only the grouped lists are sorted. The flat dictionary keeps no order.
            SortCollections();
        }

        private void SortCollections()
        {
            foreach (List<HarnessConnectorAdapter> harnessConnectorAdapters in this.schematicHIdToHarnessConnectorsList.Values)
            {
                // Sorted in place, so callers that already hold these lists see the new order.
                harnessConnectorAdapters.Sort(HarnessConnectorAdapter.Compare);
            }
        }
    }
}
