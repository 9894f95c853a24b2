using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto
{
    /// <summary>
    /// Asks for the supply chain stored with one vault component (item GUID).
    /// </summary>
    public class ComponentIdRequest
    {
        public string VaultGuid { get; set; }

        public string ItemGuid { get; set; }

        public SupplyChainRequestOptions Options { get; set; } = new SupplyChainRequestOptions();

        public IDictionary<string, string> Metadata { get; set; }

        public ComponentIdRequest()
        {
        }

        public ComponentIdRequest(string vaultGuid, string itemGuid)
        {
            VaultGuid = vaultGuid;
            ItemGuid = itemGuid;
        }
    }
}
