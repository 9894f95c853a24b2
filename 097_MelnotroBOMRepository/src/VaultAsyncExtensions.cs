namespace Melnotro.BOM.Repository
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Melnotro.Dxp.Classes;
    using Rt_EDMS;

    /// <summary>
    /// The vault's callback calls as tasks: GUID lists are joined with '|', the task completes
    /// when the vault calls back (a failure faults it with a VaultException).
    /// </summary>
    internal static partial class VaultAsyncExtensions
    {
        public static Task<IULB_ItemsResult> GetItemsByGuidAsync(this IEDMS_Vault vault, IEnumerable<string> itemGuids, bool forceRefresh = false)
        {
            return Run<IULB_ItemsResult>(callback => vault.GetItemsByGUID(Join(itemGuids), new TEDMS_GetOptions(), Flags(forceRefresh), callback, null));
        }

        /// <summary>
        /// The items together with their latest (effective) revisions.
        /// </summary>
        public static Task<IULB_ItemsResult> GetItemsWithLatestRevisionByItemGuidsAsync(this IEDMS_Vault vault, IEnumerable<string> itemGuids, bool forceRefresh = false)
        {
            var options = new TEDMS_GetOptions(TEDMS_GetOption.eGetOption_GetEffectiveItemRevision);
            return Run<IULB_ItemsResult>(callback => vault.GetItemsByGUID(Join(itemGuids), options, Flags(forceRefresh), callback, null));
        }

        public static Task<IULB_ItemRevisionsResult> GetItemRevisionsByGuidAsync(this IEDMS_Vault vault, IEnumerable<string> revisionGuids, bool forceRefresh = false)
        {
            return Run<IULB_ItemRevisionsResult>(callback => vault.GetItemRevisionsByGUID(Join(revisionGuids), Flags(forceRefresh), callback, null));
        }

        public static Task<IULB_FoldersResult> GetFoldersByGuidAsync(this IEDMS_Vault vault, IEnumerable<string> folderGuids, bool recursive, bool forceRefresh = false)
        {
            return Run<IULB_FoldersResult>(callback => vault.GetFoldersByGUID(Join(folderGuids), recursive, Flags(forceRefresh), callback, null));
        }

        public static Task<IULB_TagsResult> GetTagsForTagFamilyAsync(this IEDMS_Vault vault, IEnumerable<string> tagFamilyGuids, bool forceRefresh = false)
        {
            return Run<IULB_TagsResult>(callback => vault.GetTagsForTagFamily(Join(tagFamilyGuids), Flags(forceRefresh), callback, null));
        }

        /// <summary>
        /// The tags of the items; no filter (null) on items or tags gives all of them.
        /// </summary>
        public static Task<IULB_ItemTagsResult> GetItemTagsAsync(this IEDMS_Vault vault, IEnumerable<string> itemGuids = null, IEnumerable<string> tagGuids = null, bool forceRefresh = false)
        {
            return Run<IULB_ItemTagsResult>(callback => vault.GetItemTags(Join(itemGuids), Join(tagGuids), Flags(forceRefresh), callback, null));
        }

        public static Task<IULB_LifeCycleStatesResult> GetLifecycleStatesByGuidAsync(this IEDMS_Vault vault, IEnumerable<string> lifecycleStateGuids, bool forceRefresh = false)
        {
            return Run<IULB_LifeCycleStatesResult>(callback => vault.GetLifeCycleStatesByGUID(Join(lifecycleStateGuids), Flags(forceRefresh), callback, null));
        }

        public static IEnumerable<IULB_Item> AsEnumerable(this IULB_ItemsResult itemsResult)
        {
            return itemsResult.Items();
        }

        public static IEnumerable<IULB_ItemRevision> AsEnumerable(this IULB_ItemRevisionsResult revisionsResult)
        {
            return revisionsResult.GetItemRevisions().GetEnumerableHardInterface<IULB_ItemRevision>();
        }

        private static Task<TResult> Run<TResult>(System.Action<IEDM_AsyncCallback> call) where TResult : IEDM_AsyncResult
        {
            var completionSource = new TaskCompletionSource<TResult>();
            call(EdmAsyncCallback.ForCompletion(completionSource));
            return completionSource.Task;
        }

        private static string Join(IEnumerable<string> guids)
        {
            return guids == null ? string.Empty : string.Join("|", guids);
        }

        private static TEDMS_VaultFlags Flags(bool forceRefresh)
        {
            return forceRefresh ? new TEDMS_VaultFlags(TEDMS_VaultFlag.edmsForceRefresh) : new TEDMS_VaultFlags();
        }
    }
}
