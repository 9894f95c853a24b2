/*
 * Groups net items under the blankets whose area contains the item's location, with each blanket
 * keyed together with the item's hierarchy path. Subclasses call CheckIfIsPartOfBlankets for each
 * net item, and the grouped result is read through GetBlanketHIdToNetItems. The geometric blanket
 * test runs once per object id and its result is cached. Later calls for the same object under
 * another hierarchy path reuse the cached blanket ids.
 */
using System.Collections.Generic;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public abstract class BaseAdaptersCollector
    {
        protected readonly ProjectAdapter ProjectAdapter;
        
        private readonly Dictionary<HierarchyObjId, List<NetItemAdapter>> blanketHIdToNetItems = new();
        /// <summary>
        /// Cache keyed by object id alone, not by hierarchy path. An empty list means the object
        /// was tested and lies in no blanket.
        /// </summary>
        private readonly Dictionary<Layer2Id, List<Layer2Id>> objectIdToBlanketsIds = new();
        
        protected readonly NetItemsIdsProvider NetItemsIdsProvider;

        protected BaseAdaptersCollector(ProjectAdapter projectAdapter, CompiledData compiledData)
        {
            ProjectAdapter = projectAdapter;
            NetItemsIdsProvider = new NetItemsIdsProvider(compiledData.Project, compiledData.Hierarchies, compiledData.HierarchyMode);
        }

        public IReadOnlyDictionary<HierarchyObjId, List<NetItemAdapter>> GetBlanketHIdToNetItems() => blanketHIdToNetItems;

        protected void CheckIfIsPartOfBlankets(NetItemAdapter netItem, Point location1, Point? location2 = null)
        {
            var objectId = netItem.Info.Value.Id;

            // Cache hit: the same blankets are recorded again under this item's hierarchy path,
            // and the locations passed in are not examined.
            if (objectIdToBlanketsIds.TryGetValue(objectId, out var cachedBlanketIds))
            {
                cachedBlanketIds.ForEach(AddToBlanketHIdToNetItems);
                return;
            }
            
            // The list is registered before the scan and filled in place, so an object that
            // matches nothing is still cached.
            objectIdToBlanketsIds.Add(objectId, cachedBlanketIds = new List<Layer2Id>());

            var schematic = ProjectAdapter.Schematics.Get(netItem.Info.Value.GetSchematicId());
            foreach (var blanket in schematic.GetBlankets())
            {
                // A blanket is added once when either end point lies in it, even when both do.
                if (blanket.IsPointPartOfBlanket(location1) || (location2.HasValue && blanket.IsPointPartOfBlanket(location2.Value)))
                {
                    cachedBlanketIds.Add(blanket.Id);
                    AddToBlanketHIdToNetItems(blanket.Id);
                }
            }

            void AddToBlanketHIdToNetItems(Layer2Id blanketId)
            {
                var blanketHId = new HierarchyObjId(blanketId, netItem.HierarchyPath);
            
                // The list for a blanket and hierarchy pair is created on first use.
                if (!blanketHIdToNetItems.TryGetValue(blanketHId, out var netItemsList))
                {
                    blanketHIdToNetItems.Add(blanketHId, netItemsList = new List<NetItemAdapter>());
                }
            
                netItemsList.Add(netItem);
            }
        }
    }
}
