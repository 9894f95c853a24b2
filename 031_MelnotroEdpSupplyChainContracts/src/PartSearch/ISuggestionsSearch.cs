/*
 * Returns search suggestions for a SuggestionsRequest, either by a blocking call or as a Task.
 */
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface ISuggestionsSearch
    {
        SuggestionsResult GetSuggestions(SuggestionsRequest request);
        Task<SuggestionsResult> GetSuggestionsAsync(SuggestionsRequest request);
    }
}
