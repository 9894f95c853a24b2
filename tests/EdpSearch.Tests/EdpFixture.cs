using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Melnotro.Edp.SupplyChain;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.HostStandIn;
using WorkspaceServer;
using Xunit;

namespace EdpSearch.Tests
{
    /// <summary>
    /// The stand-in server with the part data of PartData.json, the host stand-in, and the supply
    /// chain set up in this process the way its server's constructor (029) does: that constructor
    /// merges WPF theme resources, which Mono cannot load.
    /// </summary>
    public sealed class EdpFixture : IDisposable
    {
        private readonly string statePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public EdpFixture()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PartData.json"), statePath);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new WorkspaceHost(port, statePath);
            Server.Start();
            // The part sources read the part data service's address once, from here.
            Environment.SetEnvironmentVariable("MELNOTRO_ALNEVIO_SERVER", Server.BaseUrl + "alnevio");

            Client = new HostClient(Options, Output);
            DXP.GlobalVars.Client = Client;
            var vaults = new VaultsManager();
            Config.Init(vaults);
            SupplyChainEntry.Initialize(new SupplyChain(vaults, new CurrencyManager(), new Melnotro.Edp.SupplyChain.NetworkActivityMonitor()));
        }

        public WorkspaceHost Server { get; }

        public HostClient Client { get; }

        /// <summary>The host options (the user's preferences, such as the network areas allowed).</summary>
        public IniFile Options { get; } = new IniFile(null);

        public StringWriter Output { get; } = new StringWriter();

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(statePath);
        }
    }

    [CollectionDefinition("Edp")]
    public class EdpCollection : ICollectionFixture<EdpFixture>
    {
    }
}
