/*
 * Wraps a server connection as a search source whose searches, category lookups and filter queries
 * all first wait for a session ID. The constructor copies identity fields from the connection info
 * and sets up a lazily fetched session. Each search attaches that session to the vault and
 * projects clients and then hands off to a subclass's SearchInternal or SearchRevisionInternal.
 * Categories come from the vault's tags and are built into a tree by parent GUID. VaultClient must
 * be assigned before any search or category call, because its SessionID is set without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.X2;
using Melnotro.Sdk.DxpAppServer;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal abstract class AbstractServerSearchSource : IServerSearchSource
    {
        private readonly IUiDispatcher dispatcher;
        private AsyncLazy<string> getConnectionAsync;

        /// <summary>
        /// Static, so every source returns this same list instance from FixedFields.
        /// </summary>
        private static List<string> fixedFields = new List<string>
        {
            "Name"
        };

        /// <summary>
        /// Built once from fixedFields, so the fixed fields come first, followed by the four extra
        /// fields.
        /// </summary>
        private static List<string> defaultFields = fixedFields.Concat(new List<string> {
            "Description",
            "Footprint",
            "Value",
            "Note"
        }).ToList();

        protected AbstractServerSearchSource(IAfsConnectionInfo info, IUiDispatcher dispatcher, ServerRelatedDetails serverRelatedDetails)
        {
            this.ConnectionInfo = info;
            this.Guid = info.Id;
            this.Name = info.Name;
            this.IsOffline = info.IsOffline;
            SpecialFolderMelnotroAllUserApplicationData = Search.Common.X2.Utils.GetSpecialFolderMelnotroAllUserApplicationData();

            // Offline connections report this feature as supported, so offline sources also get
            // true here.
            this.IsFacetCountSupported = info.IsFeatureSupported("RestSearchSupport");

            this.dispatcher = dispatcher;

            // Creates the first session getter; no session is requested until something awaits it.
            InvalidateSession();

            this.ServerRelatedDetails = serverRelatedDetails;
        }

        protected VaultClient VaultClient { get; set; }

        protected ProjectsClient ProjectsClient { get; set; }

        protected ServerRelatedDetails ServerRelatedDetails { get; }

        protected string SpecialFolderMelnotroAllUserApplicationData { get; }

        /// <summary>
        /// Appending IsOffline ("True" or "False") gives the same server different IDs for its
        /// online and offline sources.
        /// </summary>
        public string UniqueId => this.Guid + this.Name + this.IsOffline;

        public String Guid { get; }

        public String Name { get; }

        public SearchSourceType Type => SearchSourceType.Server;

        public IAfsConnectionInfo ConnectionInfo { get; }

        public bool IsOffline { get; }

        /// <summary>
        /// With this default an online source returns true and an offline one false; subclasses may
        /// change it.
        /// </summary>
        public virtual bool HasFilters => !this.IsOffline;

        public List<string> FixedFields => fixedFields;

        public List<string> DefaultFields => defaultFields;

        public bool IsFacetCountSupported { get; }

        public async Task<ISearchResultEnumerator> SearchAsync(SearchRequest searchRequest)
        {
            await MakeConnection();

            return this.SearchInternal(this.VaultClient, this.ProjectsClient, searchRequest);
        }

        /// <summary>
        /// Any search waits for the session here, and the same ID is then written onto both
        /// clients. ProjectsClient may be null and is skipped.
        /// </summary>
        private async Task MakeConnection()
        {
            var sessionId = await getConnectionAsync;
            this.VaultClient.SessionID = sessionId;

            if (this.ProjectsClient != null)
            {
                this.ProjectsClient.SessionID = sessionId;
            }
        }

        public abstract void RetrieveLifeCycleStates();

        protected abstract ISearchResultEnumerator SearchInternal(VaultClient vaultClient, ProjectsClient projectsClient, SearchRequest request);

        public async Task<List<CategoryValue>> GetCategoriesAsync()
        {
            string sessionId = await getConnectionAsync;

            // GetTags is a blocking call, so it runs on the thread pool instead of the caller's
            // thread.
            return await Task.Run(() => this.GetCategories(sessionId)).ConfigureAwait(false);
        }

        /// <summary>
        /// Replaces the lazy instance, so the next await requests a session ID again through
        /// GetSessionIdAsync on the UI dispatcher.
        /// </summary>
        public void InvalidateSession() => this.getConnectionAsync = new AsyncLazy<string>(() => dispatcher.Invoke(() => this.ConnectionInfo.GetSessionIdAsync()));

        private List<CategoryValue> GetCategories(string sessionId)
        {
            this.VaultClient.SessionID = sessionId;

            var categories = this.VaultClient.GetTags(string.Empty);

            // Sorting by HRID first keeps siblings in HRID order at every level of the tree. Only
            // the top level is materialised by ToList, and child levels are built when they are
            // enumerated.
            return this.GenerateTree(categories.OrderBy(c => c.HRID).ToArray(), 0, this.UniqueId, string.Empty, string.Empty).ToList();
        }

        public async Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(IEnumerable<CategoryValue> categories, bool ignoreCategoriesProcessing = false)
        {
            // Returns empty only for an online source whose HasFilters is false. Offline sources
            // fall through and run the query.
            if (!this.HasFilters && !this.IsOffline)
            {
                return SearchSourceFilters.Empty;
            }

            // A null category list is treated as an empty one.
            categories = categories ?? new CategoryValue[0];

            var searchRequest = new SearchRequest(
                string.Empty,
                0,
                new FiltersToApply(null, categories.ToList(), true),
                true,
                new List<CustomColumnSortDescription>(),
                false,
                ignoreCategoriesProcessing);

            // ConfigureAwait(true) resumes on the captured context after each of these awaits.
            var enumerator = await this.SearchAsync(searchRequest).ConfigureAwait(true);
            var firstPage = await enumerator.GetPageAsync(CancellationToken.None).ConfigureAwait(true);
            var filters = await firstPage.Filters.Value.ConfigureAwait(true);

            // If the first page yields no filters, the result is the shared empty instance.
            return filters ?? SearchSourceFilters.Empty;
        }

        public async Task<ISearchResultEnumerator> SearchRevisionAsync(RevisionSearchRequest searchRequest)
        {
            await MakeConnection();

            return this.SearchRevisionInternal(this.VaultClient, this.ProjectsClient, searchRequest);
        }

        protected abstract ISearchResultEnumerator SearchRevisionInternal(VaultClient vaultClient, ProjectsClient projectsClient, RevisionSearchRequest request);

        public virtual void Dispose()
        {
            (this.VaultClient as IDisposable)?.Dispose();
        }

        private IEnumerable<CategoryValue> GenerateTree(VaultServiceProxy.ALU_Tag[] collection, int level, string uniqueServerId, string path, string rootId)
        {
            // A null parent GUID counts as empty, so the first call (rootId empty) picks the
            // top-level tags. Example: tag A with child B gives paths "A\" at level 0 and "A\B\"
            // at level 1.
            foreach (var item in collection.Where(c => (c.ParentTagGUID ?? string.Empty).Equals(rootId)))
            {
                // Seems that search service requires separator used in access rights
                var newPath = path + item.HRID + "\\";

                yield return new CategoryValue(
                    newPath,
                     uniqueServerId,
                    item.GUID,
                    level,
                    item.HRID,
                    GenerateTree(collection, level + 1, UniqueId, newPath, item.GUID));
            }
        }
    }
}
