/*
 * Offers vault item lookups keyed by GUID strings. Each public method first resolves the vault
 * with VaultUtils.GetVaultByGuid, which throws when that vault is not reachable, and then calls
 * the class's revision lookups. A revision's status comes from comparing its GUID with that of the
 * latest revision of the same item.
 */
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.Interfaces.Vault;
using Rt_EDMS;
using System;
using System.Threading.Tasks;

namespace Melnotro.Edp.Classes.Vault
{
    public partial class VaultItemService : IVaultItemService
    {
        public IEDMS_Vault GetVaultByGuid(string vaultGuid)
            => VaultUtils.GetVaultByGuid(vaultGuid);

        public IULB_ItemRevision GetItemRevisionByGuid(string vaultGuid, string revisionGuid)
            => GetRevisionByGuid(VaultUtils.GetVaultByGuid(vaultGuid), revisionGuid).Result;

        public async Task<IULB_ItemRevision> GetItemRevisionByGuidAsync(string vaultGuid, string revisionGuid)
            => await GetRevisionByGuidAsync(VaultUtils.GetVaultByGuid(vaultGuid), revisionGuid);

        public async Task<VaultItemRevisionStatus> GetItemRevisionStatusAsync(string vaultGuid,
            IULB_ItemRevision itemRevision)
            => await GetItemRevisionStatusAsync(VaultUtils.GetVaultByGuid(vaultGuid), itemRevision);

        public async Task<VaultItemRevisionStatus> GetItemRevisionStatusAsync(string vaultGuid, string revisionGuid)
        {
            var vault = VaultUtils.GetVaultByGuid(vaultGuid);
            var revision = await GetRevisionByGuidAsync(vault, revisionGuid);

            // Here applicability is checked before the latest-revision query, so NotApplicable
            // wins over NotFound. In the overload taking a revision object, NotFound is checked
            // first.
            return !revision.GetIsApplicable()
                ? VaultItemRevisionStatus.NotApplicable
                : await GetItemRevisionStatusAsync(vault, revision);
        }

        public IULB_ItemRevision GetLatestRevisionByItemGuid(string vaultGuid, string itemGuid)
            => GetLatestRevisionByItemGuid(VaultUtils.GetVaultByGuid(vaultGuid), itemGuid, false).Result;

        public async Task<IULB_ItemRevision> GetLatestRevisionByItemGuidAsync(string vaultGuid, string itemGuid)
            => await GetLatestRevisionByItemGuid(VaultUtils.GetVaultByGuid(vaultGuid), itemGuid);

        private async Task<VaultItemRevisionStatus> GetItemRevisionStatusAsync(IEDMS_Vault vault, IULB_ItemRevision itemRevision)
        {
            // A null latest revision gives NotFound without consulting itemRevision further.
            var latestRevision = await GetLatestRevisionByItemGuid(vault, itemRevision.GetItemGUID());

            if (latestRevision == null)
                return VaultItemRevisionStatus.NotFound;

            // GUIDs compare case-insensitively, so the same GUID in other casing still counts as
            // Latest; any other GUID means Obsoleted.
            return !itemRevision.GetIsApplicable()
                ? VaultItemRevisionStatus.NotApplicable
                : string.Equals(itemRevision.GetGUID(), latestRevision.GetGUID(), StringComparison.OrdinalIgnoreCase)
                    ? VaultItemRevisionStatus.Latest
                    : VaultItemRevisionStatus.Obsoleted;
        }
    }
}
