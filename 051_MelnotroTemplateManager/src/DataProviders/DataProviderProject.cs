using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Interfaces;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataInfo;
using Melnotro.TemplateManager.DataProviders.Interfaces;
using RT_CommonInterfaces;
using RT_ProductFeatureInterfaces;
using RT_Workspace;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Melnotro.TemplateManager.DataProviders
{
    /// <summary>
    /// Data provider for 'Project' kind templates.
    /// </summary>
    public partial class DataProviderProject : DataProviderBase
    {
        /// <summary>
        /// Constants for:
        /// * parameters that are set by EDM template content type.
        /// </summary>
        private const string ParameterNameMainFilename = "MainFilename";

        /// <summary>
        /// Remembers which folder the local list was built from; null means the list must be
        /// rebuilt on the next fill.
        /// </summary>
        private string localTemplatesPath;
        private List<ITemplateInfo> localTemplateList = new List<ITemplateInfo>();
        private List<ITemplateInfo> serverTemplateList = new List<ITemplateInfo>();

        /// <summary>
        /// Non-null only while a GUID load is pending; the dispatcher callback clears it once it
        /// runs uncancelled.
        /// </summary>
        private CancellationTokenSource loadServerTemplateGUIDsTokenSource;
        /// <summary>
        /// Held so a later refresh or disconnect can cancel its callback before it fills the server
        /// list.
        /// </summary>
        private IULB_ItemRevisionsResult loadServerTemplatesInfoTask;

        /// <summary>
        /// Gets the template kind.
        /// </summary>
        public override TTemplateKind Kind
        {
            get
            {
                return TTemplateKind.TT_Project;
            }
        }

        /// <summary>
        /// Gets the GUID of the content type, whose templates the data provider shall list.
        /// </summary>
        public override string ContentTypeGuid
        {
            get
            {
                return "FC1A77C8-015E-41BE-8C61-DDB93FE93299"; // Guid of content type: AD Project Template 
            }
        }

        /// <summary>
        /// The list is emptied first so nothing from a previous connection shows while the GUIDs
        /// load in the background.
        /// </summary>
        public override void HandleConnectToServer()
        {
            serverTemplateList.Clear();
            AsyncLoadServerTemplateGUIDs();
        }

        public override void HandleDisconnectFromServer()
        {
            // Pending tasks are cancelled before clearing, so a late callback cannot refill the
            // list after the disconnect.
            CancelServerTemplatesTasks();
            serverTemplateList.Clear();
        }

        public override void HandleReleaseCommited(string contentTypeGUID)
        {
            // Only releases of this provider's content type trigger a reload; the GUID is compared
            // without regard to case.
            if (string.Equals(contentTypeGUID, ContentTypeGuid, StringComparison.OrdinalIgnoreCase))
            {
                AsyncRefreshTemplates();
            }
        }

        #region Override methods

        /// <summary>
        /// Fills the local template list.
        /// </summary>
        /// <param name="forceRefresh">If true then the list will be refreshed.</param>
        /// <param name="list">List of local template info.</param>
        protected override void FillLocalTemplateList(bool forceRefresh, IInterfaces list)
        {
            // Rebuilds only when the template folder setting has changed since the last load.
            LoadLocalTemplateList();

            localTemplateList.ForEach(i => list.Add(i));
        }

        /// <summary>
        /// Fills the server template list.
        /// </summary>
        /// <param name="forceRefresh">If true then the list will be refreshed.</param>
        /// <param name="list">List of server template info.</param>
        protected override void FillServerTemplateList(bool forceRefresh, IInterfaces list)
        {
            // Without a forced refresh the cached server list is returned as it stands, even if
            // still empty while loading.
            if (forceRefresh)
            {
                CancelServerTemplatesTasks();

                // The configuration cache is dropped so the GUIDs below are read fresh from the
                // server rather than from the cache.
                InvalidateServerConfigurationItemList(TConfigItemType.CI_Template);

                serverTemplateList.Clear();

                string guids = GetServerTemplateGuids();
                // This runs on the calling thread and waits for the load, so the list appended
                // below holds the loaded templates.
                loadServerTemplatesInfoTask = LoadServerTemplatesInfo(guids, forceSynchronoues: true);
            }

            serverTemplateList.ForEach(i => list.Add(i));
        }

        /// <summary>
        /// Invalidates server cache.
        /// </summary>
        protected override void InvalidateServerCache()
        {
            AsyncRefreshTemplates();
        }

        /// <summary>
        /// Invalidates local cache.
        /// </summary>
        protected override void InvalidateLocalCache()
        {
            // Clearing the path makes the next LoadLocalTemplateList see a change and rescan the
            // folder.
            localTemplatesPath = null;
        }

        #endregion

        /// <summary>
        /// Gest the list of project types, which are supported in the current client.
        /// </summary>
        /// <returns>List of project types.</returns>
        private List<ProjectTypeInfo> GetSupportedProjectTypeList()
        {
            // PCB projects are always offered; system design projects are added only when the
            // product feature reports system-level design.
            List<ProjectTypeInfo> result = new List<ProjectTypeInfo> 
            {
                new ProjectTypeInfo("PCBPROJECT", ".PrjPCB")
            };

            IProductFeatures productFeatureInterfaces = EDP.GlobalVars.ProductFeatures;
            if (productFeatureInterfaces != null &&
                productFeatureInterfaces.GetSystemFeatures()?.IsSystemLevelDesign() == true)
            {
                result.Add(new ProjectTypeInfo("SystemDesign", ".PrjMbd"));
            }

            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the required list of local projects shall be updated or not.
        /// </summary>
        /// <param name="path">Abtual path to local templates.</param>
        /// <returns>True for update, False otherwise.</returns>
        private bool IsRefreshLocalTemplateListRequired(string path)
        {
            // The path is compared without case, so "C:\T" and "c:\t" count as the same folder and
            // no rescan happens.
            return localTemplatesPath == null || !localTemplatesPath.Equals(path, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Loads the local template list.
        /// </summary>
        private void LoadLocalTemplateList()
        {
            // A missing workspace or preferences gives an empty path, which still replaces the
            // stored path and empties the list.
            string path = EDP.GlobalVars.EDPWorkspace?.DM_Preferences()?.GetTemplatePath_Sch() ?? string.Empty;
            if (!IsRefreshLocalTemplateListRequired(path))
            {
                return;
            }

            localTemplateList.Clear();

            localTemplatesPath = path;
            if (!string.IsNullOrEmpty(localTemplatesPath) && System.IO.Directory.Exists(localTemplatesPath))
            {
                foreach(var projectType in GetSupportedProjectTypeList())
                {
                    // Subfolders are searched too, once for each supported extension, so one
                    // folder can supply both project kinds.
                    foreach (var templateFile in System.IO.Directory.EnumerateFiles(localTemplatesPath, "*" + projectType.FileExtension, System.IO.SearchOption.AllDirectories))
                    {
                        // The file path serves as both full file name and link for local
                        // templates.
                        localTemplateList.Add(TemplateInfo.CreateLocal(TTemplateKind.TT_Project, projectType.Kind, templateFile, templateFile));
                    }
                }
            }
        }

        /// <summary>
        /// Asynchronously loads server template GUIDs in server configuration item list.
        /// </summary>
        private void AsyncLoadServerTemplateGUIDs()
        {
            // A new source replaces the field; cancelling the previous load is left to the
            // callers, which call CancelServerTemplatesTasks first.
            loadServerTemplateGUIDsTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = loadServerTemplateGUIDsTokenSource.Token;
            Task loadServerTemplateGUIDs = new Task(() =>
            {
                GetServerTemplateGuidsMethod(cancellationToken);
            });
            loadServerTemplateGUIDs.Start();
        }

        /// <summary>
        /// Gets server template GUIDs from server configuration item list, and forward it to main thread as a callback.
        /// If the task is cancelled, it will be done without calling any callbacks.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token.</param>
        private void GetServerTemplateGuidsMethod(CancellationToken cancellationToken)
        {
            // Checked again after the server call, so a cancel during that call still stops the
            // update.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            string guids = string.Empty;
            try
            {
                // A failing server call leaves the GUID string empty, and the load continues with
                // no GUIDs.
                guids = GetServerTemplateGuids();
            }
            catch // swallow the server's exceptions
            { }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // With no WPF application, for example during shutdown, there is no UI thread to hand
            // the result to, so it is dropped.
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                return;
            }

            Action<string, CancellationToken> callback = new Action<string, CancellationToken>((argGuids, argCancellationToken) =>
            {
                // Runs on the UI thread, so this check and the field writes below cannot race with
                // a cancel made on that thread.
                if (argCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                loadServerTemplateGUIDsTokenSource = null;
                loadServerTemplatesInfoTask = LoadServerTemplatesInfo(argGuids, forceSynchronoues: true);
            });
            // The token is passed along because a cancel can arrive after queueing but before the
            // callback runs.
            dispatcher.BeginInvoke(callback, guids, cancellationToken);
        }

        /// <summary>
        /// Gets the server template GUIDs.
        /// </summary>
        /// <returns>Server template GUIDs separated by '|' character.</returns>
        private string GetServerTemplateGuids()
        {
            List<IEDMS_ConfigurationItem> configurationItemList = GetServerConfigurationItemList(TConfigItemType.CI_Template);
            if (configurationItemList != null)
            {
                // Duplicate revision GUIDs are dropped without regard to case; for example "a|A|b"
                // becomes "a|b".
                return string.Join("|", configurationItemList.Select(i => i.RevisionGUID()).Distinct(StringComparer.OrdinalIgnoreCase));
            }

            return string.Empty;
        }

        /// <summary>
        /// Callback for GetLatestServerTemplateList() method.
        /// </summary>
        /// <param name="result">Result of GetLatestServerTemplateList() method.</param>
        private void HandleLoadServerTemplatesInfoCallback(object result)
        {
            loadServerTemplatesInfoTask = null;

            var iulbResult = result as IULB_ItemRevisionsResult;
            // A failed or missing result keeps the previous server list as it was.
            if (iulbResult == null || !iulbResult.GetOutput().GetSuccess())
            {
                return;
            }

            serverTemplateList.Clear();

            // Only active revisions are listed and downloaded, and this same filtered list is
            // passed on to the download.
            var templateRevisions = iulbResult.GetItemRevisions().GetEnumerable<IULB_ItemRevision>().Where(i => i.GetIsActive()).ToList();
            foreach (IULB_ItemRevision revision in templateRevisions)
            {
                string subKind = revision.GetParameterByName("Kind");
                string filename = revision.GetParameterByName(ParameterNameMainFilename);
                // When the revision carries no Kind but names a main file, the kind is worked out
                // from that file's path.
                if (!string.IsNullOrEmpty(filename) && string.IsNullOrEmpty(subKind))
                {
                    string dummy = string.Empty;
                    subKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPathEx(filename, ref dummy);
                }

                string link = @"dxp://VaultExplorer:Navigate_URL?VaultGUID=" + iulbResult.VaultGUID() +
                    @"&ItemGUID=" + revision.GetItemGUID() +
                    @"&RevisionGUID=" + revision.GetGUID();

                if (!string.IsNullOrEmpty(filename))
                {
                    // The main file name is added in quotes along with its key, so a name that
                    // contains '&' stays in one piece.
                    link = link + @"&""MainFilename=" + filename + @"""";
                }

                TemplateInfo templateInfo = TemplateInfo.CreateServer(
                    TTemplateKind.TT_Project, subKind,
                    DXP.Utils.GetRevisionDisplayName(revision, true), DXP.Utils.GetRevisionDisplayName(revision, false),
                    iulbResult.VaultGUID(), revision.GetItemGUID(), revision.GetItemHRID(),
                    revision.GetGUID(), revision.GetHRID(),
                    revision.GetLifeCycleStateGUID(),
                    revision.GetFolderGUID(),
                    revision.GetDescription(), DXP.Utils.GetRevisionNote(revision), link);
                serverTemplateList.Add(templateInfo);
            }

            AsyncDownloadServerTemplateList(templateRevisions);
        }

        /// <summary>
        /// Cancels server templates' async tasks.
        /// </summary>
        private void CancelServerTemplatesTasks()
        {
            CancelLoadServerTemplateGUIDsTask();
            // Passed by ref so the field itself is set to null after cancelling.
            CancelServerTemplatesTask(ref loadServerTemplatesInfoTask);

            StopDownloadServerTemplateList();
        }

        /// <summary>
        /// Cancels loadServerTemplateGUIDsTask.
        /// </summary>
        private void CancelLoadServerTemplateGUIDsTask()
        {
            if (loadServerTemplateGUIDsTokenSource != null)
            {
                try
                {
                    // The finally clears the field even if Cancel throws, so a later refresh
                    // starts from a clean state.
                    loadServerTemplateGUIDsTokenSource.Cancel();
                }
                finally 
                {
                    loadServerTemplateGUIDsTokenSource = null;
                }
            }
        }

        /// <summary>
        /// Cancels a server templates task and release the task's root object.
        /// </summary>
        /// <param name="task">Task result object.</param>
        private void CancelServerTemplatesTask(ref IULB_ItemRevisionsResult task)
        {
            if (task != null)
            {
                try
                {
                    // The task itself is not stopped; only its callback is detached, so its result
                    // is ignored.
                    task.CancelCallback();
                }
                finally 
                {
                    task = null;
                }
            }
        }

        /// <summary>
        /// Asynchronously reloads server template GUIDs, and afterwards the server template list.
        /// </summary>
        private void AsyncRefreshTemplates()
        {
            // Order matters: stop the old tasks, drop the cache, then start a fresh load that
            // reads from the server.
            CancelServerTemplatesTasks();
            InvalidateServerConfigurationItemList(TConfigItemType.CI_Template);

            AsyncLoadServerTemplateGUIDs();
        }
    }
}
