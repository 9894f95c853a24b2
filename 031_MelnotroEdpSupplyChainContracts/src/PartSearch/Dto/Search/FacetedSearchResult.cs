/*
 * Search result extended with the attribute filters offered for faceting and a count for each
 * category key.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public class FacetedSearchResult : SearchResult
    {
        public IList<AttributeFilter> AttributeFilters { get; set; }

        public IDictionary<string, int> CategoriesCounts { get; set; }
    }
}
