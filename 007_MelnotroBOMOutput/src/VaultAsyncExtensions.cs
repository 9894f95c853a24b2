using System.Threading.Tasks;
using Rt_EDMS;

namespace Melnotro.BOM.Output
{
    /// <summary>
    /// Vault calls as tasks, through the vault's callback (see EdmAsyncCallback).
    /// </summary>
    internal static class VaultAsyncExtensions
    {
        /// <summary>The latest revision of the item; null when the item has none.</summary>
        public static async Task<IULB_ItemRevision> GetLatestRevisionByItemGuidAsync(this IEDMS_Vault vault, string itemGuid, bool forceRefresh)
        {
            var flags = forceRefresh ? new TEDMS_VaultFlags(TEDMS_VaultFlag.edmsForceRefresh) : new TEDMS_VaultFlags();
            var items = new TaskCompletionSource<IULB_ItemsResult>();
            vault.GetItemsByGUID(itemGuid, new TEDMS_GetOptions(), flags, EdmAsyncCallback.ForCompletion(items), null);
            var revisionGuid = (await items.Task.ConfigureAwait(true)).GetFirstItem()?.GetLatestRevisionGUID();
            if (string.IsNullOrEmpty(revisionGuid))
                return null;

            var revisions = new TaskCompletionSource<IULB_ItemRevisionsResult>();
            vault.GetItemRevisionsByGUID(revisionGuid, flags, EdmAsyncCallback.ForCompletion(revisions), null);
            return (await revisions.Task.ConfigureAwait(true)).GetFirstItemRevision();
        }
    }
}
