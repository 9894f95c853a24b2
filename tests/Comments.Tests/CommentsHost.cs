using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Autofac;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Sdk.DxpAppServer;
using Newtonsoft.Json.Linq;
using Rt_EDMS;
using WorkspaceServer;

namespace Comments.Tests
{
    /// <summary>The workspace server stand-in on a free local port, with one project of two documents.</summary>
    public sealed class CommentsHost : IDisposable
    {
        public const string ProjectGuid = "PRJ-7";

        public CommentsHost()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new WorkspaceHost(port);
            Server.Start();
        }

        public WorkspaceHost Server { get; }

        public List<string> ProjectDocuments { get; } = new List<string> { "DOC-1", "DOC-2" };

        public string SignIn(string userName) => new IDSClient(Server.BaseUrl + "ids").Login(userName, "secret").SessionId;

        public string UserOf(string session) => (string)Server.State["Sessions"][session];

        /// <summary>The comment user settings the server keeps for the session's user, waited for since they are sent unawaited.</summary>
        public JArray StoredSettings(string session, int count)
        {
            for (var i = 0; i < 100; i++)
            {
                if (Server.State["CommentUserSettings"]?[ProjectGuid + "|" + UserOf(session)] is JArray settings && settings.Count >= count)
                {
                    return settings;
                }

                Thread.Sleep(50);
            }

            return null;
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// One start of the comments plug-in: the container built as 011's Bootstrapper builds it, with
    /// this class standing for the plug-in's host glue (settings, app, DXP and EDP helpers).
    /// </summary>
    public sealed class Plugin : IProjectSettings, ICommentAppService, IDxpHelper, IEdpHelper
    {
        private readonly CommentsHost host;
        private Func<string, bool> notificationHandler;

        public Plugin(CommentsHost host, string session)
        {
            this.host = host;
            Session = session;
            var builder = new ContainerBuilder();
            builder.RegisterInstance(this).As<IProjectSettings>().As<ICommentAppService>().As<IDxpHelper>().As<IEdpHelper>();
            Melnotro.Comments.DataProvider.BootstrapperBuilder.Register(builder);
            Comments = builder.Build().Resolve<ICommentServiceInternal>();
            Comments.CurrentProject = new ProjectInfo();
            Project = Comments.GetProvider(Comments.CurrentProject);
        }

        public string Session { get; set; }
        public ICommentServiceInternal Comments { get; }
        public IProjectCommentServiceInternal Project { get; }

        /// <summary>A text message pushed by the workspace server.</summary>
        public bool Push(string message) => notificationHandler(message);

        private class ProjectInfo : IProjectInfo
        {
            public string ManagedProjectGUID => CommentsHost.ProjectGuid;
            public string ServerGUID => "SRV-1";
            public bool IsSharedWithMe => false;
        }

        // IProjectSettings
        public string GetCommentServiceUrl(IProjectInfo project) => host.Server.BaseUrl + "comments";
        public string GetSessionId(IProjectInfo project) => Session;
        public string GetIDSServiceUrl(IProjectInfo projectInfo) => host.Server.BaseUrl + "ids";
        public string GetProjectsServiceUrl(IProjectInfo projectInfo) => host.Server.BaseUrl + "projects";

        // ICommentAppService
        public event EventHandler<ConnectionChangedArgs> PortalConnectionChanged;
        public event EventHandler<ConnectionChangedArgs> ServerConnectionChanged;
        public bool IsActivePortalConnection => false;
        public bool IsActiveServerConnection => true;
        public void RegisterNotificationHandlerForServer(Func<string, bool> messageHandler) => notificationHandler = messageHandler;
        public string ConnectedVauldGuid => (string)host.Server.State["Vault"]["GUID"];
        public IEnumerable<IWorkspaceConnectionInfo> WorkspaceConnections => Enumerable.Empty<IWorkspaceConnectionInfo>();

        // IDxpHelper: what the data provider asks of it
        public string CommentsFeatureName => "Comments";
        public string InvitationFeatureName => "Invitation";
        public bool IsVaultFeatureSupported(string featureName) => featureName == CommentsFeatureName;
        public string[] GetLoggedinUserIDs() => new[] { host.UserOf(Session) };
        public IEnumerable<IEDMS_Vault> GetAfsServers() => throw new NotSupportedException();
        public IEnumerable<IEDMS_UserWorkspaceInfo> GetCloudWorkspaces() => throw new NotSupportedException();
        public IEnumerable<IWorkspaceConnectionInfo> GetWorkspacesInfo() => throw new NotSupportedException();
        public string GetGlobalIDsServiceUrl() => throw new NotSupportedException();
        public string GetGlobalSessionID() => throw new NotSupportedException();
        public string GetLoggedInUserOrganizationID() => throw new NotSupportedException();
        public bool SendCommandToCurrentView(string command, string paratemets) => throw new NotSupportedException();
        public bool SendCommandToDocument(RT_ClientServerInterface.IServerDocument document, string command, string paratemets) => throw new NotSupportedException();
        public void ShowSignInDialog() => throw new NotSupportedException();
        public void ShowMakeAvailableOnlineDialog(WorkspaceConnectionType connectionType) => throw new NotSupportedException();
        public void LoginOnPremServer(string id, string name) => throw new NotSupportedException();
        public void LoginToWorkspace(IWorkspaceConnectionInfo workspaceInfo) => throw new NotSupportedException();
        public void LoginWithUI() => throw new NotSupportedException();
        public void ShowSignUpDialog() => throw new NotSupportedException();
        public void ShowCreateWorkspaceDialog() => throw new NotSupportedException();
        public string GetFreeDocumentsProjectID() => throw new NotSupportedException();
        public void OpenA365LearnMorePage(string path, string tag) => throw new NotSupportedException();
        public bool GetIsWorkspace(string projectVaultGuid) => throw new NotSupportedException();
        public string GetWorkspaceHRID(string projectVaultGuid) => throw new NotSupportedException();
        public bool IsCurrentConnectionWorkspace() => throw new NotSupportedException();
        public string GetConnectedWorkspaceGuid() => throw new NotSupportedException();
        public string GetFocusedProjectVaultHRID() => throw new NotSupportedException();
        public IntPtr GetMainWindowHandle() => throw new NotSupportedException();
        public bool OpenShareDialog(string[] usersToShareWith) => throw new NotSupportedException();
        public string GetSharingServiceUrl() => throw new NotSupportedException();

        // IEdpHelper: the open project's documents
        public IEnumerable<string> GetProjectDocumentsIDs(string managedProjectGuid) => host.ProjectDocuments.ToList();
        public RT_Workspace.IDocument FindDocument(string managedProjectGuid, string documentUniqueId) => throw new NotSupportedException();
        public IDocumentInfo GetDocumentInfo(string documentUniqueId) => throw new NotSupportedException();
        public RT_Workspace.IProject GetProjectByManagedProjectGuid(string managedProjectGuid) => throw new NotSupportedException();
        public IEDMS_Vault GetInstalledVaultByGUID(string vaultGuid) => throw new NotSupportedException();
        public IDictionary<string, Tuple<string, int>> GetProjectDocumentsOrdered(string managedProjectGuid) => throw new NotSupportedException();
    }
}
