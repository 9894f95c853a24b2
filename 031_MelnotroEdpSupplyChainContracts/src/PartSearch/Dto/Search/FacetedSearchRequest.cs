/*
 * Search request that also carries the attribute filters the user has selected, so results can be
 * narrowed by facet values.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public class FacetedSearchRequest : SearchRequest
    {
        public IReadOnlyCollection<SelectedAttributeFilter> AttributeFilters { get; set; }

        /// <summary>
        /// Shallow copy: categories, attribute filters, filters, search context, options and
        /// metadata are shared with the original.
        /// </summary>
        public override object Clone()
        {
            // Properties are copied one by one, so a property added here or to SearchRequest is
            // not carried over unless it is listed too. The copy stays a FacetedSearchRequest and
            // keeps its AttributeFilters.
            return new FacetedSearchRequest
            {
                SearchData = SearchData,
                Offset = Offset,
                Size = Size,
                Categories = Categories,
                AttributeFilters = AttributeFilters,
                Filters = Filters,
                SearchContext = SearchContext,
                FacetsSearchMode = FacetsSearchMode,
                AllowShadowComponents = AllowShadowComponents,
                Subjects = Subjects,
                Sort = Sort,
                SortOrder = SortOrder,
                Options = Options,
                InStock = InStock,
                Metadata = Metadata
            };
        }
    }
}
