using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch
{
    /// <summary>
    /// Supply chain per component item GUID.
    /// </summary>
    public class BatchComponentSupplyChainResult : BatchResultBase<string, PartsResult>
    {
        public static BatchComponentSupplyChainResult CreateEmpty()
        {
            return new BatchComponentSupplyChainResult();
        }
    }
}
