using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    /// <summary>
    /// Reads the manufacturer and supplier parts stored with vault components.
    /// </summary>
    public interface IComponentSupplyChainManager
    {
        PartsResult GetSupplyChain(ComponentIdRequest request);

        Task<PartsResult> GetSupplyChainAsync(ComponentIdRequest request);

        BatchComponentSupplyChainResult GetSupplyChain(BatchComponentIdRequest request);

        Task<BatchComponentSupplyChainResult> GetSupplyChainAsync(BatchComponentIdRequest request);
    }
}
