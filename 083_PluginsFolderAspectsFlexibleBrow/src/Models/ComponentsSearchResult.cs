/*
 * Carries one batch of component search output: the items found, the parameter maps, the request
 * that produced the batch and the total count. It also has flags for whether new data was added
 * and whether the search finished.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VaultExplorer.Datalayer.Entities;
    using VaultExplorer.Datalayer.Services.ItemsSearch;

    public struct ComponentsSearchResult
    {
        public bool AddedNewData { get; set; }
        public bool IsCompleted { get; set; }
        public string SearchFilterGUID { get; set; }
        public string FocusedRevisionID { get; set; }
        public List<ItemBase> Components { get; set; }
        public IDictionary<string, string> AllParameters { get; set; }
        public IList<string> RequiredParameters { get; set; }
        public VaultSearchRequest Request { get; set; }
        public int TotalCount { get; set; }

        public override string ToString()
        {
            // Needs Components to be set, because it is enumerated to list each component's HRID
            // joined by ';' after the filter GUID.
            return $"ComponentsSearchResult(FilterGUID:{SearchFilterGUID}," + Environment.NewLine +
                   $", Components:[{String.Join(";", Components.Select(c => c.HRID))}])";
        }
    }
}
