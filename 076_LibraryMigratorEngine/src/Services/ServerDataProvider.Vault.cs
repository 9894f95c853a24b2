using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LibraryMigrator.Engine.Helpers;
using Melnotro.Dxp.Classes;
using Rt_EDMS;
using Utils = LibraryMigrator.Contracts.Utils;

namespace LibraryMigrator.Engine.Services
{
    /// <summary>
    /// The vault reads behind the provider's caches: component type tags, folders and component
    /// templates.
    /// </summary>
    public partial class ServerDataProvider
    {
        private const string ComponentTypeTagFamilyGuid = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";
        private const string ComponentTemplateContentTypeGuid = "D26647D6-2546-4945-852E-CDE06B7E55AD";

        private static readonly TEDMS_VaultFlags NoFlags = new TEDMS_VaultFlags();

        public void ReloadComponentTypeTagList()
        {
            this.componentTypeTagList.Clear();
            FillComponentTypeTagList(FilterTagTree(string.Empty, true));
        }

        /// <summary>
        /// Only cached folders are found; an inactive one gives null.
        /// </summary>
        public IULB_Folder GetFolderByGuid(string guid)
        {
            this.folderCacheByGuid.TryGetValue(guid ?? string.Empty, out IULB_Folder folder);
            return folder;
        }

        /// <summary>
        /// A template not in the list is read from the vault (the item's latest revision) and
        /// added; isAdded tells that this happened.
        /// </summary>
        public ComponentTemplateInfo GetComponentTemplateInfoByItemGuid(string itemGuid, out bool isAdded)
        {
            isAdded = false;
            if (string.IsNullOrEmpty(itemGuid))
            {
                return null;
            }

            var info = this.componentTemplateInfoList.FirstOrDefault(i => Utils.IsSameText(i.ItemGuid, itemGuid));
            if (info != null)
            {
                return info;
            }

            var revisionGuid = this.Vault.ItemByGUID(itemGuid)?.GetLatestRevisionGUID();
            return string.IsNullOrEmpty(revisionGuid) ? null : AddComponentTemplateInfo(this.Vault.ItemRevisionByGUID(revisionGuid), out isAdded);
        }

        public ComponentTemplateInfo GetComponentTemplateInfoByRevisionGuid(string revisionGuid, out bool isAdded)
        {
            isAdded = false;
            if (string.IsNullOrEmpty(revisionGuid))
            {
                return null;
            }

            var info = this.componentTemplateInfoList.FirstOrDefault(i => Utils.IsSameText(i.RevisionGuid, revisionGuid));
            return info ?? AddComponentTemplateInfo(this.Vault.ItemRevisionByGUID(revisionGuid), out isAdded);
        }

        private ComponentTemplateInfo AddComponentTemplateInfo(IULB_ItemRevision revision, out bool isAdded)
        {
            isAdded = revision != null && Utils.IsSameText(revision.GetContentTypeGUID(), ComponentTemplateContentTypeGuid);
            return isAdded ? AddComponentTemplateInfoToList(revision) : null;
        }

        /// <summary>
        /// The latest revision of every component template item that has left its initial
        /// (planned) state.
        /// </summary>
        private List<IULB_ItemRevision> SearchTemplateRevisions()
        {
            var result = this.Vault.SearchItemRevisions(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ComponentTemplateContentTypeGuid,
                string.Empty, string.Empty, 0, NoFlags, null, null);
            ServerHelper.HandleVaultResult(result, "Search component templates");

            return result.GetItemRevisions().GetEnumerable<IULB_ItemRevision>()
                .Where(i => !IsInInitialState(i))
                .GroupBy(i => i.GetItemGUID())
                .Select(i => i.Last())
                .ToList();
        }

        /// <summary>
        /// The component type tags: the whole family, or the tags under the given ones.
        /// </summary>
        private IULB_TagsResult FilterTagTree(string parentTagGuids, bool recursive)
        {
            var result = string.IsNullOrEmpty(parentTagGuids)
                ? this.Vault.GetTagsForTagFamily(ComponentTypeTagFamilyGuid, NoFlags, null, null)
                : this.Vault.GetTagsByGUID(parentTagGuids, recursive, NoFlags, null, null);
            result.WaitUntilDone(-1);
            return result;
        }

        private Task<IULB_TagsResult> FilterTagTreeAsync(string parentTagGuids, bool recursive, bool includeInactive, bool includeItemCounts, int maxCount)
        {
            return Task.Run(() => FilterTagTree(parentTagGuids, !string.IsNullOrEmpty(parentTagGuids) && recursive));
        }

        /// <summary>
        /// All folders, or those under the given parents.
        /// </summary>
        private Task<VaultFoldersResult> FilterFolderTreeAsync(string parentFolderGuids, bool recursive)
        {
            return Task.Run(() => new VaultFoldersResult(string.IsNullOrEmpty(parentFolderGuids)
                ? this.Vault.GetAllFolders(NoFlags, null, null)
                : this.Vault.GetFolders(parentFolderGuids, string.Empty, recursive, NoFlags, null, null), folder => true));
        }
    }
}
