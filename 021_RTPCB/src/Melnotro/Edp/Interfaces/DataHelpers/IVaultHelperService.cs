using Rt_EDMS;

namespace Melnotro.Edp.Interfaces.DataHelpers
{
    public interface IVaultHelperService
    {
        /// <summary>
        /// Shows the selected item in vault explorer
        /// </summary>
        /// <param name="vaultGuid">vault guid</param>
        /// <param name="itemGuid">item  guid</param>
        /// <param name="revisionGuid">revision guid</param>
        void ShowInVaultExplorer(string vaultGuid, string itemGuid, string revisionGuid);

        /// <summary>
        /// Shows the vault revision selector
        /// </summary>
        /// <param name="vaultGuid">vault guid</param>
        /// <param name="itemGuid">item guid</param>
        /// <param name="revisionGuid">revision guid</param>
        /// <param name="contentTypeGuid">Revision content type</param>
        /// <returns>True if revision is chosen, otherwise false</returns>
        bool ChooseRevision(ref string vaultGuid, ref string itemGuid, ref string revisionGuid, string contentTypeGuid);

        /// <summary>
        /// Get Vault Manager from assembly
        /// </summary>
        /// <returns>Vault Manager</returns>
        IEDMS_VaultManager GetVaultManager();
    }
}
