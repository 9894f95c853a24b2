/*
 * Reports whether a vault with the given GUID can be resolved, discarding both lookup outputs.
 */
using Melnotro.Edp.Classes.Vault;
using Rt_EDMS;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    public static class DxpWrapper
    {
        public static bool CheckVaultAvailability(string vaultGuid)
        {
            return VaultUtils.TryGetVaultByGuid(vaultGuid, out IEDMS_Vault _, out _);
        }
    }
}
