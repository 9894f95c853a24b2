/*
 * Part search result plus the search context, parameter groups and a suggested part number.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public class SearchResult : PartsResult
    {
        public ISearchContext SearchContext { get; set; }

        public IDictionary<string, IList<string>> ParameterGroups { get; set; }

        /// <summary>
        /// Part number the provider suggests for the search text.
        /// </summary>
        public string SearchSuggestion { get; set; }

        /// <summary>
        /// Each call returns a new instance with an empty list and TotalFound 0, so callers can
        /// enumerate it without null checks. SearchContext, ParameterGroups and SearchSuggestion
        /// stay null.
        /// </summary>
        public static SearchResult CreateEmpty()
        {
            return new SearchResult
                {
                    ManufacturerParts = new List<ManufacturerPart>(),
                    TotalFound = 0
                };
        }
    }
}
