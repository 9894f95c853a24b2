/*
 * Declares a part choice search that answers a PartChoiceSearchRequest with a
 * PartChoiceSearchResult, either by a blocking call or as a Task.
 */
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    public interface IPartChoiceSearchManager
    {
        PartChoiceSearchResult Search(PartChoiceSearchRequest request);
        Task<PartChoiceSearchResult> SearchAsync(PartChoiceSearchRequest request);
    }
}
