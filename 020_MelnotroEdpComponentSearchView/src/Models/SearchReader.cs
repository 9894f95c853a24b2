/*
 * Pages through search results for the current Request. It creates a result enumerator from the
 * source only when none exists or the request has changed since the last loaded page, and
 * otherwise reuses it so later calls continue the same search. The search call and each page load
 * are timed through Benchmark, whose callbacks write SearchTimeElapsed and PageLoadTimeElapsed.
 * Callers set Request and then call GetPageAsync. FiltersApplied fires when a page comes from a
 * new request, and PageLoaded fires after every page of a non-empty request.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.ComponentSearch.View.Models
{
    internal class SearchReader
    {
        private readonly IBenchmarkLogger benchmarkLogger;
        private readonly IUiDispatcher dispatcher;
        private readonly ISearchSource source;
        private ISearchResultEnumerator enumerator;
        private SearchRequest lastProcessedRequest;

        public SearchReader(ISearchSource source, IBenchmarkLogger benchmarkLogger, IUiDispatcher dispatcher)
        {
            this.source = source;
            this.benchmarkLogger = benchmarkLogger;
            this.dispatcher = dispatcher;
        }

        public event Action<SearchRequest> FiltersApplied;
        public event Action PageLoaded;

        public bool CanResumeSearch => enumerator?.CanResumeSearch ?? false;

        /// <summary>
        /// True before any page has been processed, because the last processed request is then
        /// empty, or when Request no longer equals it.
        /// </summary>
        public bool IsFiltersApplied => lastProcessedRequest.IsEmpty || !lastProcessedRequest.Equals(Request);

        public long PageLoadTimeElapsed { get; set; }

        public SearchRequest Request { get; set; }

        public long SearchTimeElapsed { get; set; }

        public long? TotalFound => enumerator?.TotalFound;

        public async Task<SearchResultPage> GetPageAsync(int pageSize, CancellationToken cancellationToken)
        {
            if (Request.IsEmpty)
            {
                // An empty request yields an empty page without searching, raising events or
                // updating the last processed request.
                return new SearchResultPage(new IComponentInfo[0], Request, null);
            }
            ISearchResultEnumerator enumerator = await GetEnumeratorAsync();
            enumerator.UpdatePageSize(pageSize);

            SearchResultPage result = await LoadPageFromResultAsync(enumerator, cancellationToken);
            // Compared before lastProcessedRequest is updated below, so FiltersApplied fires once,
            // for the first page of each new request, and not for follow-up pages.
            if (!lastProcessedRequest.Equals(enumerator.Request))
            {
                FiltersApplied?.Invoke(enumerator.Request);
            }

            PageLoaded?.Invoke();
            lastProcessedRequest = enumerator.Request;

            return result;
        }

        /// <summary>
        /// Clearing the enumerator makes CanResumeSearch false and TotalFound null, and forces a
        /// fresh search on the next non-empty request.
        /// </summary>
        public void Reset()
        {
            Request = default(SearchRequest);
            lastProcessedRequest = default(SearchRequest);
            enumerator = null;
        }

        public void SetRequest(SearchRequest newRequest)
        {
            Request = newRequest;
        }

        private async Task<ISearchResultEnumerator> GetEnumeratorAsync()
        {
            if (enumerator == null || IsFiltersApplied)
            {
                using (var _ = new Benchmark(benchmarkLogger, dispatcher, "SearchServerInternal", elapsed => SearchTimeElapsed = elapsed))
                {
                    enumerator = await source.SearchAsync(Request);
                }
            }
            return enumerator;
        }

        private async Task<SearchResultPage> LoadPageFromResultAsync(ISearchResultEnumerator resultEnumerator, CancellationToken cancellationToken)
        {
            using (var _ = new Benchmark(benchmarkLogger, dispatcher, "LoadPageServerInternal", elapsed => PageLoadTimeElapsed = elapsed))
            {
                // ConfigureAwait(false) lets this continuation run off the caller's context;
                // GetPageAsync awaits without it, so its events still resume on the captured
                // context.
                return await resultEnumerator.GetPageAsync(cancellationToken).ConfigureAwait(false);
            }
        }
    }
}
