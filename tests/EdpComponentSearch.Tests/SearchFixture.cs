using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Autofac;
using Autofac.Features.ResolveAnything;
using Melnotro.Edp.ComponentSearch.Core;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.HostStandIn;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Vault;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using WorkspaceServer;
using Xunit;

namespace EdpComponentSearch.Tests
{
    /// <summary>
    /// The stand-in workspace server (a vault with REST search), the host stand-in signed in to it,
    /// and the Components panel's composition root as 020's ViewContainer builds it, without the
    /// WPF view registrations Mono cannot load (PresentationFramework).
    /// </summary>
    public sealed class SearchFixture : IDisposable
    {
        private readonly string options = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");

        public SearchFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new WorkspaceHost(port);
            Server.State["Vault"]["Parameters"] = "RestSearchSupport=True";
            Server.Start();

            File.WriteAllText(options, "[WorkspaceServer]\nUrl=" + Server.BaseUrl + "\nUserName=ann@example.test\nPassword=secret\n");
            Client = new HostClient(new IniFile(options), Output);
            DXP.GlobalVars.Client = Client;
        }

        public WorkspaceHost Server { get; }

        public HostClient Client { get; }

        public StringWriter Output { get; } = new StringWriter();

        /// <summary>Releases a component revision through the SDK, as a librarian does; its comment is the component name.</summary>
        public VaultItemRevision Release(string itemHrid, string description, params ALU_ItemRevisionParameter[] parameters)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            return ReleaseFolder(itemHrid, folder, description, parameters);
        }

        /// <summary>Releases a revision whose files are those of the given folder, as a librarian releases a component template.</summary>
        public VaultItemRevision ReleaseFolder(string itemHrid, string folder, string description = null, params ALU_ItemRevisionParameter[] parameters)
        {
            var revision = new VaultItemRevision(true) { ItemGUID = Guid.NewGuid().ToString(), ItemHRID = itemHrid, HRID = itemHrid + "-1", Comment = itemHrid, Description = description, RevisionParameters = parameters.ToList() };
            var script = new VaultScript();
            script.AddCommandGroup("ReleaseALU_ItemRevisions").CreateCommandReleaseItemRevision().AddReleaseItem(revision, new VaultItemRevisionLinkList(), folder, string.Empty);
            Vault().ExecuteScript(script, true);
            return revision;
        }

        /// <summary>The vault signed in to as the host is.</summary>
        public VaultClient Vault() => new VaultClient(Server.BaseUrl + "vault") { SessionID = Client.ServerConnection.SessionId };

        /// <summary>
        /// The panel's services: 118's registrations in 020's container builder. The current server
        /// is the host's, given to 028's connection info; 028's provider asks the host's EDMS library
        /// for it, a call that needs WPF under Mono.
        /// </summary>
        public IContainer BuildCore()
        {
            var builder = new ContainerBuilder();
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
            var wrapper = (IContainerBuilder)Activator.CreateInstance(typeof(ViewContainer).GetNestedType("BuilderWrapper", System.Reflection.BindingFlags.NonPublic), builder);
            new CoreTypeRegestration().Register(wrapper);
            builder.RegisterInstance<IUiDispatcher>(new CallingThread());
            builder.RegisterInstance<IAfsConnectionsProvider>(new HostServer());
            return builder.Build();
        }

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(options);
        }

        /// <summary>The test has no UI thread (Mono's Dispatcher lacks Invoke&lt;T&gt;): UI work runs on the calling thread.</summary>
        private sealed class CallingThread : IUiDispatcher
        {
            public void Invoke(Action action) => action();
            public T Invoke<T>(Func<T> function) => function();
            public void BeginInvoke(Action action) => action();
            public System.Threading.Tasks.Task BeginInvoke(System.Windows.Threading.DispatcherPriority priority, Action action)
            {
                action();
                return System.Threading.Tasks.Task.CompletedTask;
            }
        }

        private sealed class HostServer : IAfsConnectionsProvider
        {
            public IEnumerable<IAfsConnectionInfo> GetServers() => new[] { GetCurrentServer() };

            public IAfsConnectionInfo GetCurrentServer()
            {
                var manager = DXP.Utils.GetDXPServerManager();
                var type = typeof(Melnotro.Edp.Search.Common.X2.AfsConnectionsProvider).Assembly.GetType("Melnotro.Edp.Search.Common.X2.AfsConnectionInfo");
                return (IAfsConnectionInfo)Activator.CreateInstance(type, manager.GetEnterpriseVault(), manager.GetDiscoveryService());
            }
        }
    }

    [CollectionDefinition("Search")]
    public class SearchCollection : ICollectionFixture<SearchFixture>
    {
    }
}
