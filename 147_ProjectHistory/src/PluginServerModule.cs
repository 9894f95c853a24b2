/*
 * Server module that connects the plugin to the host. It queues interactor initialization and
 * reacts to host notifications by queuing work on the dispatcher, replacing pending requests of
 * the same kind. It reuses the history document already open for a project path, tracking
 * documents in documentPerPath until they are destroyed. It also registers the menu command and
 * two URL commands, which all check the interactor before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using DXP;
using ProjectHistory.Commands;
using ProjectHistory.Hosting;
using ProjectHistory.Utility;

namespace ProjectHistory
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal class PluginServerModule : ServerModule
    {
        private readonly ILogger log;
        private readonly X2Interactor interactor;
        /// <summary>
        /// Maps a project's full path to its open history document. It is filled by
        /// NewDocumentInstance and emptied by DestroyDocumentImpl, and its keys come from the same
        /// full-path call that GetOpenedProjectPaths uses.
        /// </summary>
        private readonly Dictionary<string, ProjectHistoryServerDocument> documentPerPath = new Dictionary<string, ProjectHistoryServerDocument>();
        /// <summary>
        /// The most recently queued initialization and focus-switch operations, kept so a newer
        /// notification can abort one that has not started yet.
        /// </summary>
        private DispatcherOperation initializeOperation;
        private DispatcherOperation switchFocusedProjectOperation;

        public PluginServerModule(IClient argClient, string argModuleName)
            : base(argClient, argModuleName)
        {
            interactor = new X2Interactor();
            log = LoggerManager.GetLogger();

            // Queued at Background priority, so initialization runs after pending higher-priority
            // dispatcher work on this thread rather than inside the constructor.
            Dispatcher.CurrentDispatcher.InvokeAsync(
                () =>
                {
                    interactor.Initialize();
                }, DispatcherPriority.Background);
        }

        protected override void ReceiveNotificationImpl(INotification argNotification)
        {
            var notificationType = argNotification.GetNotificationType();
            var notificationCode = argNotification.GetNotificationCode();

            switch (notificationType)
            {
                case "melnotro.dxp.system":
                    switch (notificationCode)
                    {
                        case CSCommandConsts.dxpWaitingForFirstView:
                        case CSCommandConsts.dxpViewContextChanged:
                            // Abort only cancels an operation that is still pending; one already
                            // running finishes, and the new run then resets and recomputes the
                            // interactor state.
                            initializeOperation?.Abort();
                            initializeOperation = Dispatcher.CurrentDispatcher.InvokeAsync(
                                () =>
                                {
                                    interactor.Initialize();
                                }, DispatcherPriority.Background);
                            break;
                        default:
                            // Other system notification codes are ignored.
                            return;
                    }

                    break;
                case "melnotro.dxp.document":
                    switch (notificationCode)
                    {
                        case CSCommandConsts.NTFYdwFileOpenDocument:
                        case CSCommandConsts.NTFYdwBeginDestroyDocument:
                            // Opening or destroying a document can change the active view, so the
                            // focus check is queued again, replacing any pending one.
                            switchFocusedProjectOperation?.Abort();
                            switchFocusedProjectOperation = Dispatcher.CurrentDispatcher.InvokeAsync(
                                () => { SwitchFocusedProject(); }, DispatcherPriority.Background);
                            break;
                        case CSCommandConsts.NTFYdwFileClosingProject:
                            // Not coalesced: each project-closing notification queues its own pass
                            // over documentPerPath.
                            Dispatcher.CurrentDispatcher.InvokeAsync(
                                () => { CloseHistoryPagesForClosedProjects(); }, DispatcherPriority.Background);
                            break;
                    }

                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Only the menu command gets a state handler, which decides its visibility; the two URL
        /// commands get none.
        /// </summary>
        protected override void InitializeCommands()
        {
            ((CommandLauncher) CommandLauncher).RegisterCommand(Constants.ShowProjectHistoryCommand,
                Command_ShowProjectHistory, GetState_ShowProjectHistory);

            ((CommandLauncher) CommandLauncher).RegisterCommand(Constants.OpenProjectRevisionUrlCommand,
                Command_OpenProjectRevision, null);

            ((CommandLauncher) CommandLauncher).RegisterCommand(Constants.OpenProjectCopyUrlCommand,
                Command_OpenProjectCopy, null);
        }

        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            // Without a focused project, no document is created and null is returned.
            var projectInfo = interactor.GetFocusedProject();
            if (projectInfo == null)
            {
                return null;
            }

            // A second request for the same project path focuses and returns the existing document
            // instead of adding a duplicate key.
            if (documentPerPath.TryGetValue(projectInfo.Path, out var document))
            {
                document.Focus();
                return document;
            }

            document = new ProjectHistoryServerDocument(this, kind, projectInfo, interactor);
            document.Focus();
            documentPerPath.Add(projectInfo.Path, document);
            
            log.Info($"Opening history page for '{projectInfo.FileName}'.");

            return document;
        }

        protected override void DestroyDocumentImpl(IServerDocument argDocument)
        {
            var document = (ProjectHistoryServerDocument)argDocument;
            // Removing a path that is not present returns false without throwing.
            documentPerPath.Remove(document.ProjectInfo.Path);
            base.DestroyDocumentImpl(argDocument);
        }

        private void SwitchFocusedProject()
        {
            // Acts only when the active view is a history page.
            if (!(GlobalVars.Client.GetCurrentView() is ProjectHistoryServerDocumentView view))
            {
                return;
            }

            var projectInfo = interactor.GetFocusedProject();
            // GetFocusedProject returns null when no project is focused; the view's project is then
            // focused.
            if (projectInfo?.ManagedProjectGuid != view.Document.ProjectInfo.ManagedProjectGuid)
            {
                // Example: if the page for project A is active while the workspace focuses B, A
                // becomes the current project again. Two projects that both lack a managed GUID
                // compare equal as empty strings, so no switch happens between them.
                interactor.SetFocusedProject(view.Document.ProjectInfo);
            }
        }

        private void CloseHistoryPagesForClosedProjects()
        {
            // These paths are compared with ordinary case-sensitive string equality against the
            // dictionary keys.
            var openedProjectPaths = interactor.GetOpenedProjectPaths();
            // The matching documents are copied into a list first, so documentPerPath can change
            // while pages close without breaking the enumeration.
            var documentsToClose = documentPerPath.Where(pair => !openedProjectPaths.Contains(pair.Key))
                .Select(p => p.Value)
                .ToList();

            foreach (var document in documentsToClose)
            {
                log.Info($"Closing history page for '{document.ProjectInfo.FileName}' as the project has been closed.");
                GlobalVars.Client.CloseDocument(document);
            }
        }

        /// <summary>
        /// Called when mapped menu item should be shown.
        /// </summary>
        private void GetState_ShowProjectHistory(IServerDocumentView argContext, ref string argParameters,
            ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            // With the interactor disabled, the item is hidden and the other ref values are left
            // untouched.
            if (!interactor.IsEnabled)
            {
                argVisible = false;
                return;
            }

            var projectInfo = interactor.GetFocusedProject();
            // Visible only for a focused project that has a history URL and is not a multi-board
            // assembly. The URL is empty for unmanaged projects and for projects in a vault other
            // than the connected one.
            argVisible = projectInfo != null 
                         && !string.IsNullOrEmpty(projectInfo.ProjectHistoryUrl)
                         && projectInfo.DefaultPcbType != Constants.DefaultPCBTypes.MultiBoardAssembly;
        }

        /// <summary>
        /// Called when the mapped menu item has been selected.
        /// </summary>
        private void Command_ShowProjectHistory(IServerDocumentView argView, ref string argParameters)
        {
            if (!interactor.IsEnabled)
            {
                return;
            }
                
            // Asks the host's workspace manager to open a new object of kind ProjectHistory.
            Utils.RunCommand("WorkspaceManager:OpenObject", "ObjectKind=NewAnything|Kind=ProjectHistory", null);
        }
        
        private void Command_OpenProjectRevision(IServerDocumentView argView, ref string argParameters)
        {
            // Arguments arrive as query-style text, such as ProjectGUID=G&vcsRevision=R, which
            // yields the keys ProjectGUID and vcsRevision.
            var parameters = UrlCommandHelper.ParseParameters(argParameters);

            string projectGuid;
            if (!parameters.TryGetValue(Constants.OpenProjectRevisionCommandProjectGuidParameter, out projectGuid))
            {
                throw new ArgumentException("ProjectGUID parameter is not provider or the syntax is incorrect.");
            }

            string projectRevisionGuid;
            if (!parameters.TryGetValue(Constants.OpenProjectRevisionCommandVcsRevisionParameter, out projectRevisionGuid))
            {
                throw new ArgumentException("vcsRevision parameter is not provider or the syntax is incorrect.");
            }

            // Missing parameters throw before this check, so malformed arguments fail even when
            // the feature is disabled.
            if (!interactor.IsEnabled)
            {
                return;
            }

            // The task is not awaited here; FireAndForget rethrows any failure on this thread's
            // dispatcher.
            ProjectCommands.OpenProjectRevisionAsync(interactor.GetSessionId(), projectGuid, projectRevisionGuid)
                .FireAndForget();
        }

        private void Command_OpenProjectCopy(IServerDocumentView argView, ref string argParameters)
        {
            var parameters = UrlCommandHelper.ParseParameters(argParameters);

            string revisionGuids;
            if (!parameters.TryGetValue(Constants.OpenProjectCopyCommandRevisionGuidParameter, out revisionGuids))
            {
                throw new ArgumentException("revisionGuids parameter is not provider or the syntax is incorrect.");
            }

            string revName;
            // revName is optional and becomes null when absent, while revisionGuids is required.
            revName = parameters.TryGetValue(Constants.OpenProjectCopyCommandRevNameParameter, out var value)
                ? value
                : null;

            if (!interactor.IsEnabled)
            {
                return;
            }

            // revisionGuids is passed on exactly as received, without being split.
            ProjectCommands.OpenProjectCopyAsync(interactor.GetSessionId(), revisionGuids, revName).FireAndForget();
        }
    }
}
