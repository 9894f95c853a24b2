/*
 * Finds alternatives to a part, answering an AlternativesRequest with an AlternativesResult either
 * by a blocking call or as a Task.
 */
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface IAlternativesSearch
    {
        AlternativesResult GetAlternatives(AlternativesRequest request);
        Task<AlternativesResult> GetAlternativesAsync(AlternativesRequest request);
    }
}
