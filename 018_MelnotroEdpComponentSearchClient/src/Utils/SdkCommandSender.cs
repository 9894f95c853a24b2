/*
 * Carries out component-search commands in the host, either by calling vault and EDesignData
 * interfaces directly or by routing text commands to other modules. Vault-based commands follow
 * one pattern: get the needed EDesignData interface, resolve the vault from the server GUID, then
 * fetch item, revision and folder objects before calling the popup or GUI action; a failed
 * interface or vault lookup returns Error. Routed commands build Key=Value parameters separated by
 * '|' and return Success once the command is sent. The two edit commands time themselves and
 * record a value only past 200 ms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.Classes.Vault;
using IntegratedLibrary;
using Rt_EDesignData;
using Rt_EDMS;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal partial class SdkCommandSender : ICommandSender
    {
        /// <summary>
        /// Fetched from the host on every access, not cached; it is null when the module is missing
        /// or lacks the interface, and the pattern-matching callers return Error in that case.
        /// </summary>
        private static IEDesignDataInterface EDesignDataServer
        {
            get { return DXP.GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface; }
        }

        public CommandResult AddRemoveLibraries()
        {
            EDP.Utils.LoadIntegratedLibraryManager().AddRemoveLibraries();
            return CommandResult.Success;
        }

        public CommandResult OpenReport(string libraryGuid)
        {
            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:GenerateComponentReportAdvanced", "LibraryGUID=" + libraryGuid, DXP.GlobalVars.Client?.GetCurrentView());
            return CommandResult.Success;
        }

        public CommandResult ShowItemHistory(string serverGuid, string itemGuid)
        {
            // The document is opened before the vault is resolved; anything other than a released
            // item document yields Error.
            if (!(DXP.GlobalVars.Client.OpenDocument("RELEASEDITEM", "Item.Item") is IReleasedItemDocument document))
            {
                return CommandResult.Error;
            }

            if (!VaultUtils.TryGetVaultByGuid(serverGuid, out var vault, out var _))
            {
                return CommandResult.Error;
            }

            document.SetState_Item(vault, itemGuid);
            DXP.GlobalVars.Client.ShowDocument(document);

            return CommandResult.Success;
        }

        /// <summary>
        /// Loads the item, revision and folder with as much overlap as the data allows. The
        /// revision is fetched synchronously first because the folder and life-cycle tasks read
        /// GUIDs from localRevision, and starting them earlier would see null. The item fetch has
        /// no such dependency, so it starts at once. WaitAll rethrows any task failure as an
        /// AggregateException before the out values are assigned.
        /// </summary>
        private void RetrieveEditData(string itemGuid, string revisionGuid, IEDMS_Vault vault, out IULB_ItemRevision revision, out IULB_Folder folder, out IULB_Item item)
        {
            // The lambdas capture these locals because out parameters cannot be used inside
            // lambdas; the results are copied out after the wait.
            IULB_ItemRevision localRevision = null;
            IULB_Folder localFolder = null;
            IULB_Item localItem = null;

            var tasks = new List<Task>
            {
                Task.Factory.StartNew(() => localItem = vault.ItemByGUID(itemGuid))
            };

            localRevision = vault.ItemRevisionByGUID(revisionGuid);
            tasks.Add(Task.Factory.StartNew(() =>
            {
                var folderGuid = localRevision.GetFolderGUID();
                localFolder = vault.FolderByGUID(folderGuid);
            }));
            tasks.Add(Task.Factory.StartNew(() => vault.LifeCycleStateByGUID(localRevision.GetLifeCycleStateGUID())));

            Task.WaitAll(tasks.ToArray());

            revision = localRevision;
            folder = localFolder;
            item = localItem;
        }

        public CommandResult EditRevision(string serverGuid, string itemGuid, string revisionGuid)
        {
            // The report is made in finally, so the stopwatch covers the whole command, early
            // Error returns included; only runs over 200 ms are recorded under CS.EditComponent.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                if (!(EDesignDataServer is IEDesignData_VaultAspectItemsPopup popup))
                {
                    return CommandResult.Error;
                }

                if (!VaultUtils.TryGetVaultByGuid(serverGuid, out var vault, out var _))
                {
                    return CommandResult.Error;
                }

                RetrieveEditData(itemGuid, revisionGuid, vault, out var revision, out var folder, out var item);

                // Edit permission is checked against the revision's own folder before the edit
                // dialog opens.
                if (!popup.CanEditItemRevision(vault, folder, revision))
                {
                    return CommandResult.Error;
                }

                popup.EditItemRevision(vault, folder, item, revision);

                return CommandResult.Success;
            }
            finally
            {
                stopWatch.Stop();
                if (stopWatch.ElapsedMilliseconds > 200)
                {
                    PerformanceAnalytics.TrackFeatureValuePerformance("CS.EditComponent",
                        Convert.ToInt32(stopWatch.ElapsedMilliseconds));
                }
            }
        }

        public async Task<CommandResult> BatchEditRevision(string serverGuid, ICollection<KeyValuePair<string, string>> itemsRevisions)
        {
            var stopWatch = Stopwatch.StartNew();
            try
            {
                if (!(EDesignDataServer is IEDesignData_VaultAspectItemsPopup popup))
                {
                    return CommandResult.Error;
                }

                if (!VaultUtils.TryGetVaultByGuid(serverGuid, out var vault, out var _))
                {
                    return CommandResult.Error;
                }

                // Pair keys are item GUIDs and values are revision GUIDs; both lists keep the
                // collection's order, so {(I1,R1),(I2,R2)} asks for items [I1,I2] and revisions
                // [R1,R2].
                var items = (await GetItemsByGuidAsync(vault, new List<string>(itemsRevisions.Select(c => c.Key)).ToArray(), false)).GetItems();
                var revisions = (await GetItemRevisionsByGuidAsync(vault, new List<string>(itemsRevisions.Select(c => c.Value)).ToArray(), false)).GetItemRevisions()
;
                // The folder of the first returned item stands for the whole batch; with no items,
                // or no folder GUID, the command returns Error.
                var folderGuid = items.GetEnumerableHardInterface<IULB_Item>().FirstOrDefault()?.GetFolderGUID();
                if (folderGuid == null)
                {
                    return CommandResult.Error;
                }

                var folder = vault.FolderByGUID(folderGuid);
                if (folder == null)
                {
                    return CommandResult.Error;
                }

                popup.BatchEditItemRevision(vault, folder, items, revisions);
                return CommandResult.Success;
            }
            finally
            {
                stopWatch.Stop();
                if (stopWatch.ElapsedMilliseconds > 200)
                {
                    PerformanceAnalytics.TrackFeatureValuePerformance("CS.BatchEditComponents",
                        Convert.ToInt32(stopWatch.ElapsedMilliseconds));
                }
            }
        }

        public CommandResult EditLibraryComponent(string libraryGuid, string libraryPath, string name)
        {
            // Opens the library file through the workspace manager with the named component
            // focused, e.g. FileName=Lib.SchLib|FocusedComponentName=R1.
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject", "FileName=" + libraryPath + "|FocusedComponentName=" + name, DXP.GlobalVars.Client?.GetCurrentView());
            return CommandResult.Success;
        }

        public CommandResult ShowInVaultExplorer(string serverGuid, string itemGuid, string revisionGuid)
        {
            EDesignDataServer.GetState_ReleaseManager().ShowInVaultExplorer(serverGuid, string.Empty, itemGuid, revisionGuid);
            return CommandResult.Success;
        }

        public CommandResult BatchItemComponentTypeChange(string serverGuid, IEnumerable<string> itemGuids,
            string componentTypeToFocus, out string errorMessage)
        {
            // Set first so the out parameter is defined on the interface-check return; the vault
            // lookup and the batch call may overwrite it.
            errorMessage = string.Empty;
            if (!(EDesignDataServer is IEDesignData_GUIActions guiActions))
            {
                return CommandResult.Error;
            }

            if (!VaultUtils.TryGetVaultByGuid(serverGuid, out var vault, out errorMessage))
            {
                return CommandResult.Error;
            }

            if (!guiActions.BatchItemComponentTypeChange(vault, new DXP.ADStrings(itemGuids), componentTypeToFocus, out errorMessage))
            {
                // A failure with no message counts as NotSupported and one with a message as
                // Error; an errorMessage of "" gives NotSupported.
                return string.IsNullOrEmpty(errorMessage) ? CommandResult.NotSupported : CommandResult.Error;
            }

            return CommandResult.Success;
        }

        public CommandResult DownloadComponents(string serverGuid, IEnumerable<string> revisionGuids)
        {
            // Revision GUIDs are joined by newlines inside the single RevisionGUIDs value, so '|'
            // separates parameters only: server V with revisions A and B gives
            // VaultGUID=V|RevisionGUIDs=A, newline, B.
            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:ExportToZip", "VaultGUID=" + serverGuid +
                "|RevisionGUIDs=" + string.Join(Environment.NewLine, revisionGuids));
            return CommandResult.Success;
        }

        public CommandResult CreateComponent()
        {
            // Sent with a null view instead of the client's current view.
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject", "ObjectKind=NewAnything|Kind=CmpLib", null);
            return CommandResult.Success;
        }

        public CommandResult ConfigureInstalledVaults()
        {
            // The null-conditional call turns a missing vault manager into a no-op that still
            // returns Success.
            EDP.Utils.GetVaultManager()?.ConfigureInstalledVaults();
            return CommandResult.Success;
        }

        public CommandResult ShowLoginDialog()
        {
            EDP.Utils.GetDXPServerManager()?.LoginWithUI(string.Empty);
            return CommandResult.Success;
        }

        public CommandResult CloneItemRevision(string serverGuid, string itemGuid, string revisionGuid)
        {
            if (!(EDesignDataServer is IEDesignData_VaultAspectItemsPopup popup))
            {
                return CommandResult.Error;
            }

            if (!VaultUtils.TryGetVaultByGuid(serverGuid, out var vault, out var _))
            {
                return CommandResult.Error;
            }

            // Unlike EditRevision, the revision, folder and item are fetched one after another on
            // this thread, and the item loads only after CanCloneItemRevision allows the clone.
            var revision = vault.ItemRevisionByGUID(revisionGuid);
            var folderGuid = revision.GetFolderGUID();
            var folder = vault.FolderByGUID(folderGuid);
            if (!popup.CanCloneItemRevision(vault, folder, revision))
            {
                return CommandResult.Error;
            }

            var item = vault.ItemByGUID(itemGuid);
            popup.CloneItemRevision(vault, folder, item, revision);

            return CommandResult.Success;
        }

        public bool CanShowMigrateLibraryDialog(string libraryPath)
        {
            // The result depends only on whether the server manager reports an enterprise vault.
            return EDP.Utils.GetDXPServerManager().GetEnterpriseVault() != null;
        }

        public CommandResult ShowMigrateLibraryDialog(string libraryPath)
        {
            DXP.Utils.MessageRouterSendCommandToModule("LibraryMigrator:MigrateLibraryList", "LibraryPath=" + libraryPath);
            return CommandResult.Success;
        }

        public CommandResult CreateModel(string vaultGuid, string folderGuid, string modelContentType)
        {
            // Folder and content type pass through as given, e.g.
            // VaultGUID=V|FolderGUID=F|ModelContentType=T.
            DXP.Utils.MessageRouterSendCommandToModule("VaultExplorer:AddNewModel", "VaultGUID=" + vaultGuid + "|FolderGUID=" +
                folderGuid + "|ModelContentType=" + modelContentType);
            return CommandResult.Success;
        }
    }
}
