using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch
{
    /// <summary>
    /// Asks for the supply chain of several components of one vault.
    /// </summary>
    public class BatchComponentIdRequest
    {
        public string VaultGuid { get; set; }

        public IList<string> ItemGuidsList { get; set; }

        public SupplyChainRequestOptions Options { get; set; } = new SupplyChainRequestOptions();

        public IDictionary<string, string> Metadata { get; set; }
    }
}
