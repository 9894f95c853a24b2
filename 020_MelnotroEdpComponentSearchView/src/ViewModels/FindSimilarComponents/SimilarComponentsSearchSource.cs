/*
 * Wraps another search source for the find-similar flow. Searches and revision searches go
 * straight to the origin source, and filters are fetched from it when it implements
 * IFiltersProvider. The wrapper adds its own fixed identity, a root category and a field list.
 * HasFilters and IsFacetCountSupported are copied from the origin at construction, whereas
 * OriginSourceType reads the origin on each access.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    /// <summary>
    /// Search source for retrieving similar components through the origin search source.
    /// </summary>
    public sealed class SimilarComponentsSearchSource : ISimilarSearchSource
    {
        public static string DefaultName { get; } = "Similar Components";
        /// <summary>
        /// These identifiers are fixed and the same for every instance, so all wrappers share one
        /// identity whatever their origin.
        /// </summary>
        public string UniqueId { get; } = "CE5D0C54-9EF6-48C9-82CE-E581FA16F9E0";
        public string Guid { get; } = "84C51CF2-A9DF-4196-99E6-88D8960FA2A1";
        public string Name { get; } = DefaultName;
        public SearchSourceType Type { get; } = SearchSourceType.SimilarSearch;
        private readonly ISearchSource originSource;

        public SimilarComponentsSearchSource(ISearchSource originSource, CategoryValue rootCategory,
            IEnumerable<string> fields)
        {
            this.originSource = originSource;
            this.OriginSourceUniqueId = originSource.UniqueId;
            this.RootCategory = rootCategory;
            this.DefaultFields = fields.ToList();
            // Both properties refer to the same list object, so a change made through either one
            // is seen through the other.
            this.FixedFields = this.DefaultFields;
            this.HasFilters = originSource.HasFilters;
            this.IsFacetCountSupported = originSource.IsFacetCountSupported;
        }

        public SearchSourceType OriginSourceType => originSource.Type;
        public bool HasFilters { get; }

        public bool IsFacetCountSupported { get; }

        public List<string> DefaultFields { get; }

        public List<string> FixedFields { get; }

        public Task<ISearchResultEnumerator> SearchAsync(SearchRequest searchRequestParameters)
        {
            return originSource.SearchAsync(searchRequestParameters);
        }

        public Task<ISearchResultEnumerator> SearchRevisionAsync(
            RevisionSearchRequest searchRequestParameters)
        {
            return originSource.SearchRevisionAsync(searchRequestParameters);
        }

        public CategoryValue RootCategory { get; }

        public string OriginSourceUniqueId { get; }

        public Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(IEnumerable<CategoryValue> categories,
            bool ignoreCategoriesProcessing = false)
        {
            if (!(originSource is IFiltersProvider filtersProvider))
            {
                return Task.FromResult(SearchSourceFilters.Empty);
            }

            // The caller's ignoreCategoriesProcessing is not forwarded; the origin is always asked
            // with false.
            return filtersProvider.GetAvailableFiltersByCategoriesAsync(categories, false);
        }

        public ISearchSourceWrapper Recreate(ISearchSource originSource)
        {
            // Keeps the root category and default fields but reads HasFilters,
            // IsFacetCountSupported and the origin id again from the new origin. ToList copies the
            // field list again.
            return new SimilarComponentsSearchSource(originSource, this.RootCategory, this.DefaultFields);
        }
    }
}
