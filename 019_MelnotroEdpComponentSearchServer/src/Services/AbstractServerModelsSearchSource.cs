/*
 * Gives server model search sources their shared plumbing: identity values built from the
 * connection info and model kind, and a session id that every search waits for before handing off
 * to a derived class. SearchAsync and SearchRevisionAsync both await MakeConnection, then call the
 * abstract SearchInternal or SearchRevisionInternal synchronously. MakeConnection takes the
 * session id from the current AsyncLazy and writes it into VaultClient. InvalidateSession swaps in
 * a new AsyncLazy, so a later search asks the dispatcher for a session id again. Category and
 * filter queries always return empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal abstract class AbstractServerModelsSearchSource : IServerModelsSearchSource
    {
        /// <summary>
        /// Static lists shared by every instance. FixedFields and DefaultFields hand out these same
        /// list objects, so a change made through one source is seen by all of them.
        /// </summary>
        private static List<string> fixedFields = new List<string> { "Name" };
        /// <summary>
        /// Built once from fixedFields, giving Name followed by Description.
        /// </summary>
        private static List<string> defaultFields = fixedFields.Concat(new[] { "Description" }).ToList();
        private readonly IUiDispatcher dispatcher;
        private AsyncLazy<string> getConnectionAsync;

        protected VaultClient VaultClient { get; set; }

        public IAfsConnectionInfo ConnectionInfo { get; }

        protected ServerRelatedDetails ServerRelatedDetails { get; }

        protected string SpecialFolderMelnotroAllUserApplicationData { get; }

        /// <summary>
        /// With Guid "K|42", Name "N" and an online connection this gives "K|42NFalse", so the same
        /// server and kind still differ by offline state.
        /// </summary>
        public string UniqueId => $"{Guid}{Name}{IsOffline}";

        public string Guid { get; }

        public string Name { get; }

        public ModelKind Kind { get; }

        public SearchSourceType Type => SearchSourceType.OrganizationManagerComponents;

        public bool IsOffline { get; }

        public virtual bool HasFilters => false;

        public List<string> FixedFields => fixedFields;

        public List<string> DefaultFields => defaultFields;

        public bool IsFacetCountSupported => false;

        protected AbstractServerModelsSearchSource(
            IAfsConnectionInfo info,
            IUiDispatcher dispatcher,
            ServerRelatedDetails serverRelatedDetails,
            ModelKind kind)
        {
            ConnectionInfo = info;
            Guid = $"{kind}|{info.Id}";
            Name = ModelKindHelpers.GetReadableName(kind);
            Kind = kind;
            IsOffline = info.IsOffline;
            SpecialFolderMelnotroAllUserApplicationData = Melnotro.Edp.Search.Common.X2.Utils.GetSpecialFolderMelnotroAllUserApplicationData();
            this.dispatcher = dispatcher;
            // The lambda installed here uses dispatcher and ConnectionInfo, which are both
            // assigned above this call.
            InvalidateSession();
            ServerRelatedDetails = serverRelatedDetails;
        }

        public async Task<ISearchResultEnumerator> SearchAsync(SearchRequest searchRequest)
        {
            await MakeConnection();
            return SearchInternal(searchRequest);
        }

        private async Task MakeConnection()
        {
            // Every call awaits the same AsyncLazy until InvalidateSession replaces it.
            // VaultClient must already be assigned, because the id is written into it.
            var sessionId = await getConnectionAsync;
            VaultClient.SessionID = sessionId;
        }

        public Task<List<CategoryValue>> GetCategoriesAsync()
        {
            // Returns a new empty list on each call, so this source reports no categories.
            return Task.FromResult(new List<CategoryValue>());
        }

        protected abstract ISearchResultEnumerator SearchInternal(SearchRequest request);

        protected abstract ISearchResultEnumerator SearchRevisionInternal(RevisionSearchRequest request);

        public void InvalidateSession()
        {
            // The previous holder is dropped, so a session id obtained earlier is not reused by
            // later searches.
            getConnectionAsync = new AsyncLazy<string>(() => dispatcher.Invoke(() => ConnectionInfo.GetSessionIdAsync()));
        }

        public Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(IEnumerable<CategoryValue> categories)
        {
            return Task.FromResult(SearchSourceFilters.Empty);
        }

        public async Task<ISearchResultEnumerator> SearchRevisionAsync(RevisionSearchRequest searchRequest)
        {
            await MakeConnection();
            return SearchRevisionInternal(searchRequest);
        }

        /// <summary>
        /// Disposes VaultClient only when it implements IDisposable. If VaultClient is null, the
        /// null-conditional call does nothing.
        /// </summary>
        public virtual void Dispose()
        {
            (VaultClient as IDisposable)?.Dispose();
        }

        public void RetrieveLifeCycleStates()
        {
        }

        /// <summary>
        /// Like the other overload, ignores both arguments and reports no filters.
        /// </summary>
        public Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(
            IEnumerable<CategoryValue> categories,
            bool ignoreCategoriesProcessing = false)
        {
            return Task.FromResult(SearchSourceFilters.Empty);
        }
    }
}
