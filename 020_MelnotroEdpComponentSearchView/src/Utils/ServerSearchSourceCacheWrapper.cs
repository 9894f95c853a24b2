/*
 * Wraps a server search source and passes most members straight through. It caches two loads as
 * shared tasks: the category load, and the filters load requested with null categories. The first
 * caller starts a load, and later callers await that same task until Reset clears the chosen
 * parts. ResetMode can also pass a reset on to the wrapped source when that source supports
 * ICacheControl. Dispose drops both cached tasks before disposing the wrapped source.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public class ServerSearchSourceCacheWrapper : IServerSearchSource, ICacheControl
    {
        /// <summary>
        /// Bit flags, so modes combine; All resets the wrapped source, the categories and the
        /// filters together.
        /// </summary>
        [Flags]
        public enum ResetMode
        {
            None = 0,
            SearchSource = 1,
            Categories = 2,
            Filters = 4,
            All = SearchSource | Categories | Filters
        }

        public ServerSearchSourceCacheWrapper(IServerSearchSource serverSearchSource)
        {
            this.serverSearchSource = serverSearchSource;
            // Copied once at construction, unlike the other properties, which read the wrapped
            // source on every access.
            IsFacetCountSupported = serverSearchSource.IsFacetCountSupported;
        }

        public IAfsConnectionInfo ConnectionInfo
        {
            get { return serverSearchSource.ConnectionInfo; }
        }

        public string UniqueId
        {
            get { return serverSearchSource.UniqueId; }
        }

        public string Guid
        {
            get { return serverSearchSource.Guid; }
        }

        public string Name
        {
            get { return serverSearchSource.Name; }
        }

        public SearchSourceType Type
        {
            get { return serverSearchSource.Type; }
        }

        public bool IsOffline
        {
            get { return serverSearchSource.IsOffline; }
        }

        public bool HasFilters
        {
            get { return serverSearchSource.HasFilters; }
        }

        public bool IsFacetCountSupported { get; }

        public List<string> FixedFields
        {
            get { return serverSearchSource.FixedFields; }
        }

        public List<string> DefaultFields
        {
            get { return serverSearchSource.DefaultFields; }
        }

        public async Task<ISearchResultEnumerator> SearchAsync(SearchRequest requestParameters)
        {
            return await serverSearchSource.SearchAsync(requestParameters);
        }

        public async Task<ISearchResultEnumerator> SearchRevisionAsync(RevisionSearchRequest requestParameters)
        {
            return await serverSearchSource.SearchRevisionAsync(requestParameters);
        }

        public void Dispose()
        {
            // Clears only the cached tasks; the wrapped source is disposed next rather than reset.
            Reset(ResetMode.Categories | ResetMode.Filters);
            serverSearchSource.Dispose();
        }

        public async Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(IEnumerable<CategoryValue> categories, bool ignoreCategoriesProcessing = false)
        {
            // Only the call with null categories is cached; every non-null set goes to the wrapped
            // source each time.
            if (categories != null)
            {
                return await serverSearchSource.GetAvailableFiltersByCategoriesAsync(categories, ignoreCategoriesProcessing);
            }

            if (filterLoadTask == null)
            {
                // The task is stored before it is awaited, so callers share it; a faulted task
                // stays cached and rethrows for each caller until Reset with Filters clears it.
                filterLoadTask = serverSearchSource.GetAvailableFiltersByCategoriesAsync(categories, ignoreCategoriesProcessing);
            }

            return await filterLoadTask.ConfigureAwait(false);
        }

        public async Task<List<CategoryValue>> GetCategoriesAsync()
        {
            if (categoryLoadTask == null)
            {
                // As with filters, the same task is returned to every caller, including a faulted
                // one, until Reset with Categories sets it back to null.
                categoryLoadTask = serverSearchSource.GetCategoriesAsync();
            }

            return await categoryLoadTask.ConfigureAwait(false);
        }

        public void RetrieveLifeCycleStates()
        {
            serverSearchSource.RetrieveLifeCycleStates();
        }

        public void InvalidateSession()
        {
            serverSearchSource.InvalidateSession();
        }

        public void Reset(ResetMode mode)
        {
            // Passed on only when the wrapped source also implements ICacheControl; otherwise this
            // flag has no effect.
            if (mode.HasFlag(ResetMode.SearchSource))
            {
                (serverSearchSource as ICacheControl)?.Reset();
            }

            if (mode.HasFlag(ResetMode.Categories))
            {
                categoryLoadTask = null;
            }

            if (mode.HasFlag(ResetMode.Filters))
            {
                filterLoadTask = null;
            }
        }

        /// <summary>
        /// Resets only the wrapped source and keeps the cached category and filter tasks; use
        /// Reset(ResetMode) to clear those.
        /// </summary>
        void ICacheControl.Reset()
        {
            Reset(ResetMode.SearchSource);
        }

        void ICacheControl.ClearMemoryCache()
        {
            (serverSearchSource as ICacheControl)?.ClearMemoryCache();
        }

        /// <summary>
        /// Passed on unchanged when the wrapped source supports ICacheControl, and ignored
        /// otherwise.
        /// </summary>
        void ICacheControl.OnServerFoldersUpdated(List<string> guids)
        {
            (serverSearchSource as ICacheControl)?.OnServerFoldersUpdated(guids);
        }


        private readonly IServerSearchSource serverSearchSource;
        private Task<SearchSourceFilters> filterLoadTask;
        private Task<List<CategoryValue>> categoryLoadTask;
    }
}
