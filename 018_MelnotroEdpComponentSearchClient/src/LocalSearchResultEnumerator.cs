/*
 * Serves an already collected set of local components as a search result enumerator. Each page
 * returned wraps the whole collection. currentPage counts the pages handed out. ApplyFiltersAsync
 * resets that count, so CanResumeSearch is true only before the first page or after a reset.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal sealed class LocalSearchResultEnumerator : ISearchResultEnumerator
    {
        private readonly ICollection<IComponentInfo> components;
        
        private int pageSize;
        private int currentPage;

        public SearchRequest Request { get; }

        /// <summary>
        /// The size of the whole collection, so it is never null.
        /// </summary>
        public long? TotalFound => components.Count;
        
        public bool CanResumeSearch => currentPage == 0;

        public LocalSearchResultEnumerator(int pageSize, ICollection<IComponentInfo> components,
            SearchRequest request)
        {
            Request = request;
            this.pageSize = pageSize;
            this.components = components;

            currentPage = 0;
        }

        public Task<SearchResultPage> GetPageAsync(CancellationToken cancellationToken)
        {
            var result = new SearchResultPage(components, Request);
            // After the first page, CanResumeSearch turns false.
            currentPage++;
            return Task.FromResult(result);
        }

        public Task<ISearchResultEnumerator> ApplyFiltersAsync(FiltersToApply availableFilters)
        {
            // Returns this same instance with the page counter reset, which makes CanResumeSearch
            // true again.
            currentPage = 0;
            return Task.FromResult<ISearchResultEnumerator>(this);
        }

        public void UpdatePageSize(int newPageSize)
        {
            pageSize = newPageSize;
        }
    }
}
