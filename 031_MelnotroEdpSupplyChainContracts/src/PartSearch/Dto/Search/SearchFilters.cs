/*
 * Boolean flags that narrow a search; a new SearchRequest starts with all of them false.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public class SearchFilters
    {
        public bool RoHSCompliant { get; set; }
        public bool InStock { get; set; }
        public bool LeadFree { get; set; }

        public bool ExcludeInvalidSPN { get; set; }
    }
}
