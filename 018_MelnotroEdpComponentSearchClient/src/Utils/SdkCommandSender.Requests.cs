using System.Threading.Tasks;
using Rt_EDMS;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal partial class SdkCommandSender
    {
        private static readonly TEDMS_VaultFlags RequestFlags = TEDMS_VaultFlags.cwcLogin | TEDMS_VaultFlags.cwcSkipRefreshLogin;

        private static TEDMS_VaultFlags Flags(bool synchronous)
        {
            return synchronous ? RequestFlags | TEDMS_VaultFlags.cwcSynchronous : RequestFlags;
        }

        /// <summary>
        /// Asks the vault for the items (GUIDs joined by "|"); the task ends when the vault calls
        /// back, or fails with the vault's message.
        /// </summary>
        private static Task<IULB_ItemsResult> GetItemsByGuidAsync(IEDMS_Vault vault, string[] itemGuids, bool synchronous)
        {
            var completion = new TaskCompletionSource<IULB_ItemsResult>();
            var result = vault.GetItemsByGUID(string.Join("|", itemGuids), TEDMS_GetOptions.cwcgo_SkipUnknownLogin, Flags(synchronous),
                EdmAsyncCallback.ForCompletion(completion), null);
            if (result != null && result.IsDone())
            {
                EdmAsyncCallback.ForCompletion(completion).HandleResult(result);
            }

            return completion.Task;
        }

        private static Task<IULB_ItemRevisionsResult> GetItemRevisionsByGuidAsync(IEDMS_Vault vault, string[] revisionGuids, bool synchronous)
        {
            var completion = new TaskCompletionSource<IULB_ItemRevisionsResult>();
            var result = vault.GetItemRevisionsByGUID(string.Join("|", revisionGuids), Flags(synchronous),
                EdmAsyncCallback.ForCompletion(completion), null);
            if (result != null && result.IsDone())
            {
                EdmAsyncCallback.ForCompletion(completion).HandleResult(result);
            }

            return completion.Task;
        }
    }
}
