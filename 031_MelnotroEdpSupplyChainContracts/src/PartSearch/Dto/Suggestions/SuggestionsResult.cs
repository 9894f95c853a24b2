/*
 * Holds the suggestions returned for a SuggestionsRequest.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suggestions;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions
{
    public class SuggestionsResult
    {
        public IList<Suggestion> Suggestions { get; set; } 
    }
}
