using System;
using System.Collections.Generic;
using System.Threading;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.EventArguments;

namespace VaultExplorer.Datalayer.Services.ItemsSearch
{
    /// <summary>
    /// A request for the item revisions of a vault folder, or of a search (the filter), one page at a time.
    /// </summary>
    public class VaultSearchRequest
    {
        public VaultSearchRequest(IEDMS_Vault vault, IULB_Folder folder, IEDM_AsyncContext context, IEDM_SearchFilter searchFilter)
        {
            Vault = vault;
            Folder = folder;
            Context = context;
            SearchFilter = searchFilter;
            FolderGUID = folder?.GetGUID() ?? string.Empty;
            SearchFilterGUID = searchFilter?.GetGUID() ?? string.Empty;
        }

        public IEDMS_Vault Vault { get; }
        public IULB_Folder Folder { get; }
        public IEDM_AsyncContext Context { get; }
        public IEDM_SearchFilter SearchFilter { get; }
        public string FolderGUID { get; }
        public string SearchFilterGUID { get; }
        public bool IsSearchFilterAvailable => SearchFilter != null;

        /// <summary>The search's full-text filter; empty for none.</summary>
        public string Filter => SearchFilter?.GetFullTextSearchString() ?? string.Empty;

        /// <summary>Content type GUIDs (separated by ',' or ';') the items must have; empty for all.</summary>
        public string ContentTypeFilter { get; set; } = string.Empty;
        public string FilterItemGUID { get; set; }
        public string FilterItemRevisionGUID { get; set; }
        public TEDM_ObjectClass ObjectClass { get; set; }
        /// <summary>Parameters of the search filter that are not applied.</summary>
        public ICollection<string> IgnoredParameters { get; private set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Parameters every found item must have.</summary>
        public ICollection<string> RequiredParameters { get; private set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public FolderItemsShowPageInfo PageOptions { get; set; }
        public FolderItemsShowInfo ShowOptions { get; set; }
        public FolderItemsSortInfo SortOptions { get; set; }
        public bool JustNextPageRequested { get; set; }
        public CancellationTokenSource Cancellation { get; private set; } = new CancellationTokenSource();

        /// <summary>
        /// The requests with the same key share their found items (one search, many pages).
        /// </summary>
        public string CacheKey => string.Join("|", Vault?.GetVaultGUID(), FolderGUID, SearchFilterGUID, ContentTypeFilter, FilterItemGUID, FilterItemRevisionGUID, SortOptions.ColumnName, SortOptions.Order);

        /// <summary>
        /// Whether the other request asks for the same items: the same vault and folder (source), search
        /// filter and content types (filter), page, sort order and show options, each compared when its flag is set.
        /// </summary>
        public bool EqualTo(VaultSearchRequest other, bool compareSource, bool compareFilter, bool comparePage, bool compareSort, bool compareShowOptions)
        {
            if (other == null)
            {
                return false;
            }
            return (!compareSource || (Vault?.GetVaultGUID() == other.Vault?.GetVaultGUID() && FolderGUID == other.FolderGUID))
                && (!compareFilter || (SearchFilterGUID == other.SearchFilterGUID && Filter == other.Filter && ContentTypeFilter == other.ContentTypeFilter
                    && FilterItemGUID == other.FilterItemGUID && FilterItemRevisionGUID == other.FilterItemRevisionGUID))
                && (!comparePage || Equals(PageOptions, other.PageOptions))
                && (!compareSort || Equals(SortOptions, other.SortOptions))
                && (!compareShowOptions || Equals(ShowOptions, other.ShowOptions));
        }

        public VaultSearchRequest Clone()
        {
            var clone = (VaultSearchRequest)MemberwiseClone();
            clone.IgnoredParameters = new HashSet<string>(IgnoredParameters, StringComparer.OrdinalIgnoreCase);
            clone.RequiredParameters = new HashSet<string>(RequiredParameters, StringComparer.OrdinalIgnoreCase);
            clone.Cancellation = new CancellationTokenSource();
            clone.JustNextPageRequested = false;
            return clone;
        }
    }

    public class SearchActionInfo
    {
        public VaultSearchRequest Request { get; set; }
        public bool AddedNewData { get; set; }
        public string Error { get; set; }
    }

    /// <summary>What a search has found so far: the items loaded (page by page) and how many there are.</summary>
    public class SearchRequestState
    {
        public SearchRequestState(VaultSearchRequest request)
        {
            Request = request;
        }

        public VaultSearchRequest Request { get; set; }
        public List<Entities.ItemBase> Items { get; } = new List<Entities.ItemBase>();
        public int TotalAmount { get; set; }
        public int PageNumber { get; set; }
        public IDictionary<string, Entities.SearchParameterInfo> ParameterTypes { get; } = new Dictionary<string, Entities.SearchParameterInfo>(StringComparer.OrdinalIgnoreCase);
    }

    public interface ISearchService
    {
        event Action<SearchActionInfo> StartLoading;
        event Action<SearchActionInfo> PageLoaded;
        event Action<SearchActionInfo> FinishLoading;
        event Action<SearchActionInfo> LoadingError;

        /// <summary>Identifies the service's cache (it changes when the cache is dropped).</summary>
        object Token { get; }

        System.Threading.Tasks.Task LoadDataAsync(VaultSearchRequest request);
        IEnumerable<Entities.ItemBase> GetItems(VaultSearchRequest request);
        SearchRequestState GetState(VaultSearchRequest request);
        /// <summary>The type GUIDs of the parameters the found items have, by parameter name.</summary>
        IDictionary<string, string> GetCachedParameterTypes(VaultSearchRequest request);
        int GetTotalAmount(VaultSearchRequest request);
        int GetLoadedCount(VaultSearchRequest request);
        int GetPageNumber(VaultSearchRequest request);
        void Cancel(VaultSearchRequest request);
        void ClearCache(VaultSearchRequest request);
        void ClearAllCache();
    }

    /// <summary>
    /// Gives the host's grid exporter the items of a flexible browse, loaded for the export.
    /// </summary>
    public interface IFlexibleBrowserExportDataService
    {
        void Initialize(VaultSearchRequest searchRequest, EventHandler<DataSourceEventArgs> processDataEventHandler);
        System.Threading.Tasks.Task LoadData(IList<string> columns);
    }
}
