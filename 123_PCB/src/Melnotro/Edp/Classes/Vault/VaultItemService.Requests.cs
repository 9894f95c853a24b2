using Rt_EDMS;
using System.Threading.Tasks;

namespace Melnotro.Edp.Classes.Vault
{
    public partial class VaultItemService
    {
        /// <summary>
        /// For callers that block on the task: continuations do not come back to their context.
        /// </summary>
        private Task<IULB_ItemRevision> GetRevisionByGuid(IEDMS_Vault vault, string revisionGuid)
            => GetRevisionByGuidAsync(vault, revisionGuid, false);

        private async Task<IULB_ItemRevision> GetRevisionByGuidAsync(IEDMS_Vault vault, string revisionGuid, bool continueOnCapturedContext = true)
        {
            var revisionsResult = await vault.RequestAsync(vault.GetItemRevisionsByGUID, revisionGuid).ConfigureAwait(continueOnCapturedContext);
            return revisionsResult?.GetFirstItemRevision();
        }

        /// <summary>
        /// Reads the item for its latest revision GUID, then that revision; null when the item or
        /// its latest revision is not found.
        /// </summary>
        private async Task<IULB_ItemRevision> GetLatestRevisionByItemGuid(IEDMS_Vault vault, string itemGuid, bool continueOnCapturedContext = true)
        {
            var itemsResult = await vault.RequestAsync(vault.GetItemsByGUID, itemGuid).ConfigureAwait(continueOnCapturedContext);
            var latestRevisionGuid = itemsResult?.GetFirstItem()?.GetLatestRevisionGUID();
            if (string.IsNullOrEmpty(latestRevisionGuid))
                return null;
            return await GetRevisionByGuidAsync(vault, latestRevisionGuid, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }
    }
}
