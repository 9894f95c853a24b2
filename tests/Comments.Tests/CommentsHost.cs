using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Autofac;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Services;
using Melnotro.HostStandIn;
using Newtonsoft.Json.Linq;
using WorkspaceServer;

namespace Comments.Tests
{
    /// <summary>
    /// The workspace server stand-in on a free local port (its vault supports comments) and the host
    /// stand-in signed in to it, with the managed project PRJ-7 of the documents DOC-1 and DOC-2 open.
    /// The comments server's module cannot be made here: it creates its WPF panel, and Mono has no
    /// WPF. Each start of the plug-in is therefore its own container, built by the module's
    /// bootstrapper (011), with the host stand-in as the client, as the module has it.
    /// EDP.GlobalVars keeps the first host's workspace for the process; every session opens the
    /// same project.
    /// </summary>
    public sealed class CommentsHost : IDisposable
    {
        public const string ProjectGuid = "PRJ-7";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "comments-" + Guid.NewGuid().ToString("N"));

        public CommentsHost()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new WorkspaceHost(port);
            Server.State["Vault"]["GUID"] = "VAULT-1";
            Server.State["Vault"]["Parameters"] = "Comments20Support=True";
            Server.Start();

            Directory.CreateDirectory(folder);
            Project = Path.Combine(folder, "Board.PrjPcb");
            File.WriteAllText(Project, "[Project]\nManagedProjectGUID=" + ProjectGuid + "\nVaultGUID=VAULT-1\n" +
                "[Document1]\nDocumentPath=Top.SchDoc\nDocumentUniqueId=DOC-1\n[Document2]\nDocumentPath=Board.PcbDoc\nDocumentUniqueId=DOC-2\n");
            Ann = SignIn("ann@example.test");
            DXP.GlobalVars.Client = Ann;
        }

        public WorkspaceHost Server { get; }
        public string Project { get; }
        public HostClient Ann { get; }

        /// <summary>A host with the project open, signed in as the user (none: signed in to no server).</summary>
        public HostClient SignIn(string userName)
        {
            var options = Path.Combine(folder, (userName ?? "nobody") + ".ini");
            File.WriteAllText(options, (userName == null ? string.Empty : "[WorkspaceServer]\nUrl=" + Server.BaseUrl + "\nUserName=" + userName + "\n") + "[Folders]\nData=" + folder + "\n");
            var host = new HostClient(new IniFile(options), new StringWriter());
            host.Workspace.AddProject(Project);
            return host;
        }

        public string UserOf(HostClient host) => host.ServerConnection.UserId;

        /// <summary>One start of the comments plug-in: its container and the project of a document.</summary>
        public Plugin Start() => new Plugin(Melnotro.Comments.ServerModule.Bootstrapper.Build());

        /// <summary>The comment user settings the server keeps for the user, waited for since they are sent unawaited.</summary>
        public JArray StoredSettings(HostClient host, int count)
        {
            for (var i = 0; i < 100; i++)
            {
                if (Server.State["CommentUserSettings"]?[ProjectGuid + "|" + UserOf(host)] is JArray settings && settings.Count >= count)
                {
                    return settings;
                }

                Thread.Sleep(50);
            }

            return null;
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(folder, true);
        }
    }

    public sealed class Plugin
    {
        public Plugin(IContainer container)
        {
            Container = container;
            Comments = container.Resolve<ICommentServiceInternal>();
            Document = container.Resolve<IEdpHelper>().GetDocumentInfo("DOC-1");
            Project = Comments.GetProvider(Document.Project);
        }

        public IContainer Container { get; }
        public ICommentServiceInternal Comments { get; }
        public IDocumentInfo Document { get; }
        public IProjectCommentServiceInternal Project { get; }
    }
}
