/*
 * Reads and updates an item's part choices, each offered synchronously and as a Task.
 */
using System.Threading.Tasks;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    public interface IPartChoiceManager : IPartSearchService
    {
        PartChoiceResult GetPartChoices(PartChoiceRequest request);
        Task<PartChoiceResult> GetPartChoicesAsync(PartChoiceRequest request);
        void UpdatePartChoices(PartChoiceUpdateRequest request);
        Task UpdatePartChoicesAsync(PartChoiceUpdateRequest request);
    }
}
