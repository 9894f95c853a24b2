/*
 * Read-only bundle of what one page request needs: the vault client, the boolean query, the paging
 * window (offset and page size), the facet flag, the sort fields and the category-processing flag.
 * The enumerator's CreateRequest builds it and its SendRequest reads it.
 */
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest
{
    internal class SearchServiceRestRequestInfo
    {
        public SearchServiceRestRequestInfo(ComponentSearchVaultClient server, DtoSearchConditionBooleanQuery query, bool includeFacets, int offset, int pageSize, DtoSortSearchField[] sortFields, bool ignoreCategoriesProcessing = false)
        {
            Server = server;
            Query = query;
            Offset = offset;
            PageSize = pageSize;
            IncludeFacets = includeFacets;
            // A null or empty sort array falls back to the shared default, so SortSearchSettings
            // is never null or empty. For example, a request with zero sort descriptions ends up
            // with one field sorting by score, descending.
            SortSearchSettings = sortFields == null || sortFields.Length == 0 ? DefaultSearchSettings : sortFields;
            IgnoreCategoriesProcessing = ignoreCategoriesProcessing;
        }

        /// <summary>
        /// A single static array, so every request that falls back to the default holds the same
        /// instance.
        /// </summary>
        private static readonly DtoSortSearchField[] DefaultSearchSettings = new[]
        {
            new DtoSortSearchField
            {
                Name = "<score>",
                Order = DtoSortOrder.DESC
            }
        };

        public ComponentSearchVaultClient Server { get; }

        public DtoSearchConditionBooleanQuery Query { get; }

        public DtoSortSearchField[] SortSearchSettings { get; }

        public int Offset { get; }

        public int PageSize { get; }

        public bool IncludeFacets { get; }

        public bool IgnoreCategoriesProcessing { get; }
    }
}
