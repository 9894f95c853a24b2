/*
 * Holds one page's search response: the returned documents, the total count and a deferred facet
 * loader. Count is derived from the document array and is 0 when that array is null.
 */
using Melnotro.Common.Wpf;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest
{
    internal class SearchServiceRestRequestResult : IRequestResult
    {
        internal SearchServiceRestRequestResult(int totalCount, DtoScoredDocument[] documents, AsyncLazy<FacetsAndTotal> facets)
        {
            TotalCount = totalCount;
            Documents = documents;
            Facets = facets;

            Count = documents?.Length ?? 0;
        }
        public int Count { get; }

        public int TotalCount { get; }

        public DtoScoredDocument[] Documents { get; }

        public AsyncLazy<FacetsAndTotal> Facets { get; }
    }
}
