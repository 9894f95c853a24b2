/*
 * Lists document templates for one template kind and keeps a background download queue for server
 * template revisions. FillTemplateList and InvalidateCache route a template source to local-file
 * and server hooks, which subclasses override. Server listing reads configuration items of one
 * type, resolves their revisions in one batch vault request, and adds an entry for each active
 * revision. Downloads share a queue and a result list: AsyncDownloadServerTemplateList fills the
 * queue and starts a fixed number of chains. Each completion callback then starts the next
 * download, until the queue is empty or StopDownloadServerTemplateList cancels the work.
 */
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.Utils;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataInfo;
using Rt_EDMS;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.TemplateManager.DataProviders
{
    public abstract partial class DataProviderBase
    {
        /// <summary>
        /// Number of download chains started together; since each finished download starts only one
        /// more, at most this many stay pending at a time.
        /// </summary>
        private const int DownloadTemplatesThreadCount = 4;

        /// <summary>
        /// Pending revisions, taken from the front by AsyncDownloadNextServerTemplate; AddRange
        /// appends, so repeated calls add to whatever is still waiting.
        /// </summary>
        List<IULB_ItemRevision> revisionListToDownload = new List<IULB_ItemRevision>();
        /// <summary>
        /// Results still in flight; the callback acts only on results found here, and a new
        /// download batch replaces the whole list.
        /// </summary>
        IEDM_AsyncResultList downloadServerTemplateTaskList;

        /// <summary>
        /// A null or empty set turns off local listing.
        /// </summary>
        protected virtual string[] FileTemplateExtensions { get { return null; } }
        public abstract RT_Workspace.TTemplateKind Kind { get; }
        public abstract string ContentTypeGuid { get; }
        public virtual bool IsSupportedGetServerTemplatesForEditing { get { return true; } }

        protected virtual void FillLocalTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        {
            if (FileTemplateExtensions == null || !FileTemplateExtensions.Any())
                return;

            // Each null-conditional step turns a missing workspace or preference set into null,
            // which the next check treats as having no template folder.
            string templatePath = EDP.GlobalVars.EDPWorkspace?.DM_Preferences()?.GetTemplatePath_Sch();
            if (string.IsNullOrEmpty(templatePath) || !Directory.Exists(templatePath))
                return;

            // Each extension becomes a search pattern, so ".x" gives "*.x"; only the top folder is
            // searched, and a file matched by two extensions is added twice.
            FileTemplateExtensions.SelectMany(i => Directory.GetFiles(templatePath, "*" + i)).ToList().ForEach(i =>
            {
                list.Add(TemplateInfo.CreateLocal(Kind, string.Empty, i, ""));
            });
        }

        protected virtual void FillServerTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list) { }

        protected string GetOptionValue(string serverName, string sectionName, string optionName, string defaultValue = null)
        {
            return DXP.Utils.ServerOptionsReader(serverName).ReadString(sectionName, optionName, defaultValue);
        }
        protected List<IEDMS_ConfigurationItem> GetServerConfigurationItemList(TConfigItemType itemType)
        {
            // Null when no server manager is logged in, no config manager exists or no list is
            // returned; callers treat null as nothing to list.
            var configItems = Utils.GetLoggedinDXPServerManager()?.GetConfigManager()?.ConfigurationItemList(itemType);
            return configItems == null ? null : configItems.GetEnumerable<IEDMS_ConfigurationItem>().ToList();
        }
        protected List<IEDMS_ConfigurationItem> GetServerConfigurationItemListWithRevisions(TConfigItemType itemType, IEDMS_Vault vault)
        {
            var configItems = GetServerConfigurationItemList(itemType);
            if (configItems == null || configItems.Count == 0)
                return configItems;

            // Only items whose revision is not yet attached are looked up; GUIDs differing only by
            // case collapse to one, so "a", "A", "b" gives "a", "b".
            var revGuidList = configItems.Where(i => i.ItemRevision() == null && !string.IsNullOrEmpty(i.RevisionGUID())).Select(i => i.RevisionGUID()).Distinct(System.StringComparer.OrdinalIgnoreCase).OrderBy(i => i).ToList();
            if (!revGuidList.Any())
                return configItems;

            // All GUIDs go in one request, joined as "g1|g2".
            var revGuidString = string.Join("|", revGuidList);
            var getResult = vault.GetItemRevisionsByGUID(revGuidString, new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), null, null);
            // On failure the list comes back unchanged; items still without a revision are skipped
            // by FillServerTemplateListFromConfiguration.
            if (!getResult.GetResult().GetSuccess())
                return configItems;

            var revList = getResult.GetItemRevisions().GetEnumerable<IULB_ItemRevision>().ToList();
            foreach (var revision in revList)
            {
                // Several items can share a revision GUID, so every match gets the fetched
                // revision.
                configItems.Where(i => string.Equals(i.RevisionGUID(), revision.GetGUID(), System.StringComparison.OrdinalIgnoreCase)).ToList().ForEach(i => i.SetItemRevision(revision));
            }
            return configItems;
        }
        protected void InvalidateServerConfigurationItemList(TConfigItemType itemType)
        {
            Utils.GetLoggedinDXPServerManager()?.GetConfigManager()?.ConfigurationInvalidateItems(itemType);
        }
        protected void FillServerTemplateListFromConfiguration(TConfigItemType itemType, RT_Workspace.TTemplateKind kind, bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        {
            var vault = Utils.GetLoggedinVault();
            if (vault == null)
                return;

            // Invalidating before the fetch makes the fetch below read current server data instead
            // of the cached list.
            if (forceRefresh)
                InvalidateServerConfigurationItemList(itemType);

            var itemList = GetServerConfigurationItemListWithRevisions(itemType, vault);
            if (itemList != null)
            {
                foreach (var configItem in itemList)
                {
                    var revision = configItem.ItemRevision();
                    // Items whose revision could not be attached, or whose revision is inactive,
                    // are left out.
                    if (revision != null && revision.GetIsActive())
                    {
                        var info = TemplateInfo.CreateServer(kind, string.Empty,
                            DXP.Utils.GetRevisionDisplayName(revision, true),
                            DXP.Utils.GetRevisionDisplayName(revision, false),
                            vault.GetVaultGUID(),
                            revision.GetItemGUID(),
                            revision.GetItemHRID(),
                            configItem.RevisionGUID(),
                            configItem.RevisionHRID(),
                            revision.GetLifeCycleStateGUID(),
                            revision.GetFolderGUID(),
                            configItem.Description(),
                            DXP.Utils.GetRevisionNote(revision),
                            "");
                        list.Add(info);
                    }
                }
            }
        }
        protected void AsyncDownloadServerTemplateList(List<IULB_ItemRevision> revisionList)
        {
            if (revisionList == null)
                return;

            var vault = Utils.GetLoggedinVault();
            if (vault == null)
                return;

            var fileCache = EDP.Utils.GetEDMS_VaultFileCache();
            if (fileCache == null)
                return;

            // Skips revisions with no GUID, inactive ones, ones with a zero release date, and ones
            // whose files already have a cache folder.
            var listToDownload = revisionList.Where(i =>
                    !string.IsNullOrEmpty(i.GetGUID()) &&
                    i.GetIsActive() &&
                    i.GetReleaseDate() != 0 &&
                    !fileCache.IsRevisionDirectoryExists(vault.GetVaultGUID(), i.GetGUID())).ToList();

            if (listToDownload.Any())
            {
                revisionListToDownload.AddRange(listToDownload);
                // A new result list is created for this batch, and the earlier list is no longer
                // referenced.
                downloadServerTemplateTaskList = vault.CreateAsyncResultList();
                // Each call takes revisions from the queue until one yields a pending download, so
                // up to four downloads begin here.
                for (int i = 0; i < DownloadTemplatesThreadCount; i++)
                {
                    AsyncDownloadNextServerTemplate();
                }
            }
        }
        protected void StopDownloadServerTemplateList()
        {
            // Callbacks are cancelled before the queue is cleared.
            CancelDownloadServerTemplateTaskList();
            revisionListToDownload.Clear();
        }

        protected virtual void InvalidateServerCache() { }
        protected virtual void InvalidateLocalCache() { }

        public virtual void HandleConnectToServer() { }
        public virtual void HandleDisconnectFromServer() { }
        public virtual void HandleReleaseCommited(string contentTypeGUID) { }

        /// <summary>
        /// With TS_All, local entries are added before server entries; unknown sources add nothing.
        /// </summary>
        public void FillTemplateList(RT_Workspace.TTemplateSource source, bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        {
            switch (source)
            {
                case RT_Workspace.TTemplateSource.TS_All:
                    FillLocalTemplateList(forceRefresh, list);
                    FillServerTemplateList(forceRefresh, list);
                    break;
                case RT_Workspace.TTemplateSource.TS_ClientCache:
                    FillLocalTemplateList(forceRefresh, list);
                    break;
                case RT_Workspace.TTemplateSource.TS_ServerRepository:
                    FillServerTemplateList(forceRefresh, list);
                    break;
                default:
                    break;
            }
        }
        public void InvalidateCache(RT_Workspace.TTemplateSource source)
        {
            switch (source)
            {
                case RT_Workspace.TTemplateSource.TS_All:
                    InvalidateServerCache();
                    InvalidateLocalCache();
                    break;
                case RT_Workspace.TTemplateSource.TS_ServerRepository:
                    InvalidateServerCache();
                    break;
                case RT_Workspace.TTemplateSource.TS_ClientCache:
                    InvalidateLocalCache();
                    break;
                default:
                    break;
            }
        }

        private void AsyncDownloadNextServerTemplate()
        {
            // A revision whose download finishes at once gives no task, so the loop moves on; each
            // call adds at most one pending result.
            while (revisionListToDownload.Any())
            {
                var revision = revisionListToDownload[0];
                // Removing the head before the download call keeps the same revision from being
                // taken twice.
                revisionListToDownload.Remove(revision);
                var task = AsyncDownloadServerTemplate(revision);
                if (task != null)
                {
                    downloadServerTemplateTaskList.Add(task);
                    break;
                }
            }
        }
        private IEDM_AsyncFileResult AsyncDownloadServerTemplate(IULB_ItemRevision revision)
        {
            var vault = Utils.GetLoggedinVault();
            if (vault == null)
                return null;

            var vaultFileCache = EDP.Utils.GetEDMS_VaultFileCache();
            if (vaultFileCache == null)
                return null;

            var callback = new AsyncCallbackDxp(HandleDownloadServerTemplateCallback);
            var getResult = vaultFileCache.GetCachedFilesForItemRevision(vault, revision.GetGUID(), new TEDMS_VaultFlags(), callback, null);

            // A finished result is reported as null, telling the caller there is nothing to wait
            // for.
            return getResult.IsDone() ? null : getResult;
        }
        private void HandleDownloadServerTemplateCallback(object result)
        {
            var result2 = result as IEDM_AsyncFileResult;
            // Results not in the current list are ignored.
            if (result2 == null || !downloadServerTemplateTaskList.ContainsResult(result2))
                return;
            downloadServerTemplateTaskList.Remove(result2);

            // The freed slot goes to the next queued revision, so the pending count stays at or
            // below the thread count.
            AsyncDownloadNextServerTemplate();
        }
        private void CancelDownloadServerTemplateTaskList()
        {
            if (downloadServerTemplateTaskList != null)
            {
                try
                {
                    downloadServerTemplateTaskList.CancelAllCallbacks();
                }
                finally
                {
                    // The reference is cleared even if cancelling throws, so later code sees no
                    // active task list.
                    downloadServerTemplateTaskList = null;
                }
            }
        }

        protected DataProviderBase() { }
    }
}
