/*
 * Looks up vaults, item revisions and latest revisions by GUID strings, and reports a
 * VaultItemRevisionStatus for a revision. Several lookups come as both a blocking and a
 * Task-returning method.
 */
using Rt_EDMS;
using System.Threading.Tasks;

namespace Melnotro.Edp.Interfaces.Vault
{
    public interface IVaultItemService
    {
        IEDMS_Vault GetVaultByGuid(string vaultGuid);
        IULB_ItemRevision GetItemRevisionByGuid(string vaultGuid, string revisionGuid);

        Task<IULB_ItemRevision> GetItemRevisionByGuidAsync(string vaultGuid, string revisionGuid);
        Task<VaultItemRevisionStatus> GetItemRevisionStatusAsync(string vaultGuid, IULB_ItemRevision itemRevision);
        Task<VaultItemRevisionStatus> GetItemRevisionStatusAsync(string vaultGuid, string revisionGuid);
        IULB_ItemRevision GetLatestRevisionByItemGuid(string vaultGuid, string itemGuid);
        Task<IULB_ItemRevision> GetLatestRevisionByItemGuidAsync(string vaultGuid, string itemGuid);
    }

}
