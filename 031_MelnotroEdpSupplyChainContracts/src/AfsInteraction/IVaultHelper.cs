using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    /// <summary>
    /// Vault lookups the supply chain views need, by vault GUID.
    /// </summary>
    public interface IVaultHelper
    {
        bool IsVaultEnabled(string vaultGuid);

        string GetVaultName(string vaultGuid);

        bool HasPartCatalog(string vaultGuid);

        Uri GetVaultUrl(string serverGuid);

        string GetSessionId(string serverGuid);

        Task<ComponentInfo> GetComponentRevisionAsync(ComponentInfo component);

        Task<bool> ComponentExistsAsync(ComponentInfo component);

        IDictionary<string, string> GetComponentParameters(ComponentInfo component);
    }
}
