/*
 * A COM-visible server module that hosts the comments panel and turns host document notifications
 * into calls on the comment services. The constructor builds the service container first and then
 * creates and registers the panel view, which needs that container. Document notifications are
 * dispatched by numeric code to handlers. These handlers set the current project and tell the
 * document service or the project's provider about activation, closing, removal and addition of
 * documents. An add notification arms a one-shot callback that waits for a later compile
 * notification for the same project path. The internal comment service is resolved lazily, and the
 * InteractiveProperties view-model registration is done on its first use.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.ServerModule.IppIntegration;
using Melnotro.Comments.Helpers;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Autofac;
using System;
using Melnotro.Comments.Contracts.Model;
using Rt_Comments.Interfaces;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.Comments.ServerModule
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CommentsServerModule : DXP.ServerModule, ICommentServerModule
    {
        /// <summary>
        /// Used as the module name passed to the base class, and as both the view name and the
        /// caption of the panel.
        /// </summary>
        private const string CommentsPanelDisplayName = "Comments";

        private readonly IContainer container;

        /// <summary>
        /// With Lazy's default thread-safety mode, GetCommentProvider runs at most once. Its
        /// result, including the one-time InteractiveProperties setup, is reused by every handler.
        /// </summary>
        private readonly Lazy<ICommentServiceInternal> interactionServiceFactory;

        private readonly IClient client;
        private IServerView serverView;

        // InteractiveProperties integration setup
        // should only be done once
        private bool isIppConfigured = false;

        /// <summary>
        /// Holds at most one pending callback. A later code-40 notification replaces a callback
        /// that has not yet fired.
        /// </summary>
        private Action<string> onProjectCompiled = null;

        public CommentsServerModule(IClient client) : base(CommentsPanelDisplayName)
        {
            // The container must exist before InitServerView, because CreateServerView resolves
            // ICommentUIService from it.
            container = Bootstrapper.Build();
            interactionServiceFactory = new Lazy<ICommentServiceInternal>(GetCommentProvider);
            this.client = client;
            InitServerView();
        }

        public ICommentService GetCommentService()
        {
            // The service is registered SingleInstance, so every call returns the same adapter.
            return container.Resolve<ICommentService>();
        }

        private ICommentServiceInternal CommentServiceInternal => interactionServiceFactory.Value;

        private ICommentServiceInternal GetCommentProvider()
        {
            // If the InteractiveProperties module is absent or does not implement
            // IExportCompositionService, registration is skipped. The flag is still set, so
            // registration is never retried.
            if (!isIppConfigured)
            {
                if (this.client.GetServerModuleByName("InteractiveProperties") is IExportCompositionService interactivePropertiesExportCompositionService)
                {
                    var viewRepresentationService = interactivePropertiesExportCompositionService.ComponentCompositionService.Resolve<IViewRepresentationService>();
                    viewRepresentationService.RegisterExternalViewModels(new CommentPolylineDrawingItemViewModel());
                }
                isIppConfigured = true;
            }
            return container.Resolve<ICommentServiceInternal>();
        }

        /// <summary>
        /// Resolved on each access, but the service is a container singleton, so the instance does
        /// not change.
        /// </summary>
        private ICommentDocumentService CommentDocumentService => container.Resolve<ICommentDocumentService>();

        /// <summary>
        /// The module creates no documents of its own, so every request for a document instance
        /// returns null.
        /// </summary>
        protected override IServerDocument NewDocumentInstance(string kind, string fileName) => null;

        private void InitServerView()
        {
            // Removes any previous view from both the host client and this module before replacing
            // it. On the call from the constructor, serverView is still null, so only creation
            // happens.
            if (serverView != null)
            {
                DXP.GlobalVars.Client.RemoveServerView(serverView);
                RemoveServerView(serverView);
            }

            serverView = CreateServerView(CommentsPanelDisplayName);

            if (serverView != null)
            {
                AddServerView(serverView);
                DXP.GlobalVars.Client.AddServerView(serverView);
            }
        }

        public override IServerView CreateServerView(string argName) => new CommentsServerView(container.Resolve<ICommentUIService>().CreateCommentPanel(), argName, argName);

        public override void ReceiveNotification(RT_ClientServerInterface.INotification notification)
        {
            // The base class handles every notification first. Only document notifications are
            // then dispatched here.
            base.ReceiveNotification(notification);
            if (notification is IDocumentNotification documentNotification)
                HandleDocumentNotification(documentNotification);
        }

        private void HandleDocumentNotification(IDocumentNotification notification)
        {
            // While the client is quitting, all document notifications are ignored, so no service
            // is touched during shutdown.
            if (DXP.GlobalVars.Client.IsQuitting())
                return;

            // Only the listed codes are handled. Any other code falls through and is ignored.
            switch (notification.GetCode())
            {
                case 3:
                    HandleDocumentActivating(notification);
                    break;
                case 18:
                    HandleProjectClosing(notification);
                    break;
                case 19:
                    HandleDocumentClosed(notification);
                    break;
                case 42:
                    HandleProjectRemoveFile(notification);
                    break;
                //When document added to project, server is not aware when the project is compiled
                case 40:
                    SetProjectCompiledHandler(notification);
                    break;
                case 51:
                    // The pending callback compares this file name with its project path and
                    // ignores it when they differ.
                    onProjectCompiled?.Invoke(notification.GetFileName());
                    break;
            }
        }

        /// <summary>
        /// Captures the project path and the added file name for use in the callback. The callback
        /// does nothing if the project cannot be found, has no managed GUID, or no longer contains
        /// the document.
        /// </summary>
        private void SetProjectCompiledHandler(IDocumentNotification documentAddedToProjectNotification)
        {
            var serverDocument = documentAddedToProjectNotification.GetServerDocument();
            if (serverDocument == null)
                return;

            var addedDocumentFileName = serverDocument.GetFileName();
            var dxpProject = DxpHelper.GetDxpProject(serverDocument);
            if (dxpProject == null || DxpHelper.IsFreeDocumentsProject(dxpProject))
                return;

            var projectPath = dxpProject.DM_ProjectFullPath();
            if (string.IsNullOrEmpty(projectPath))
                return;

            onProjectCompiled = compiledProjectPath =>
                                {
                                    // A compile of a different project leaves the callback armed
                                    // for a later match.
                                    if (!projectPath.SameText(compiledProjectPath))
                                        return;

                                    // Cleared before any early return, so a matching compile fires
                                    // the callback exactly once.
                                    onProjectCompiled = null;

                                    var project = EdpExtensionsInternal.GetProjectFromPath(projectPath);
                                    if (project == null || string.IsNullOrEmpty(project.DM_ManagedProjectGUID()))
                                        return;

                                    var document = project.DM_GetDocumentFromPath(addedDocumentFileName);
                                    if (document == null)
                                        return;

                                    var provider = CommentServiceInternal.GetProvider(project.DM_ManagedProjectGUID());
                                    // If the project already has a provider, the provider only
                                    // needs to hear about the added document.
                                    if (provider != null)
                                    {
                                        provider.OnAddDocumentToProject(EdpHelper.GetDocumentUniqueId(document));
                                        return;
                                    }

                                    var currentProject = EdpExtensionsInternal.GetFocusedProject();
                                    // Compares by reference. Only when the focused project is this
                                    // project is the current project set again and activation of
                                    // the focused document replayed.
                                    if (currentProject != null && currentProject == project)
                                    {
                                        var projectInfo = project.GetProjectInfo();
                                        CommentServiceInternal.CurrentProject = projectInfo;
                                        var docInfo = EdpExtensionsInternal.GetFocusedDocument()?.GetDocumentInfo();
                                        if (docInfo != null)
                                            CommentDocumentService.HandleDocumentActivating(docInfo);
                                    }
                                };
        }

        private void HandleProjectRemoveFile(IDocumentNotification notification)
        {
            var serverDocument = notification.GetServerDocument();
            if (serverDocument == null)
                return;

            var project = DxpHelper.GetDxpProject(serverDocument);

            // Projects without a managed GUID, and the free-documents project, have no provider,
            // so removals there are ignored.
            if (project == null || string.IsNullOrEmpty(project.DM_ManagedProjectGUID()))
                return;

            if (DxpHelper.IsFreeDocumentsProject(project))
                return;

            var projectService = CommentServiceInternal.GetProvider(project.DM_ManagedProjectGUID());
            // If no provider exists for the GUID, nothing is reported.
            projectService?.OnRemoveDocumentFromProject(EdpHelper.GetDocumentUniqueId(serverDocument));
        }

        private void HandleProjectClosing(IDocumentNotification notification)
        {
            var serverDocument = notification.GetServerDocument();
            if (serverDocument == null)
                return;

            // Looks up the project by the notification's file name and passes its ProjectInfo to
            // the document service, unless it is the free-documents project.
            var dxpProject = EdpExtensionsInternal.GetProjectFromPath(serverDocument.GetFileName());
            if (!dxpProject.IsFreeDocumentsProject())
                CommentDocumentService.HandleProjectClosing(dxpProject?.GetProjectInfo());
        }

        private void HandleDocumentActivating(IDocumentNotification notification)
        {
            var serverDocument = notification.GetServerDocument();
            if (serverDocument == null)
                return;

            var project = serverDocument.GetProject();
            // The free-documents project is treated as no project, so CurrentProject becomes null
            // for its documents.
            if (project?.IsFreeDocumentsProject() == true)
                project = null;

            // Set before the activation call, so the document service sees the project of the
            // newly active document.
            CommentServiceInternal.CurrentProject = project?.GetProjectInfo();

            var document = serverDocument.GetDocumentInfo();

            if (document != null)
                CommentDocumentService.HandleDocumentActivating(document);
        }

        private void HandleDocumentClosed(IDocumentNotification notification)
        {
            var serverDocument = notification.GetServerDocument();
            if (serverDocument == null)
                return;

            var mvwDocOpenDoc = serverDocument.GetDocumentInfo();
            // Documents with no source document produce no DocumentInfo and are not reported as
            // closed.
            if (mvwDocOpenDoc != null)
                CommentDocumentService.HandleDocumentClosed(mvwDocOpenDoc);
        }
    }

    /// <summary>
    /// A panel view that only forwards its form, name and caption to the base ServerPanelView.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class CommentsServerView : DXP.ServerPanelView
    {
        public CommentsServerView(DXP.ServerPanelForm argFrm, string argViewName, string argCaption) : base(argFrm, argViewName, argCaption)
        {

        }
    }
}
