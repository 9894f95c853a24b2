/*
 * Request for search suggestions; Query and SearchString read and write the same value.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions
{
    public class SuggestionsRequest
    {
        public string SearchString { get; set; }

        public int Size { get; set; }

        public string Query
        {
            get => SearchString;
            set => SearchString = value;
        }

        public IDictionary<string, string> Metadata { get; set; }
    }
}
