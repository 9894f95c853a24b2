using System;
using System.Net;
using System.Net.Sockets;
using Melnotro.Sdk.DxpAppServer;
using WorkspaceServer;

namespace SdkServer.Tests
{
    /// <summary>Starts the workspace server stand-in on a free local port and signs in.</summary>
    public sealed class WorkspaceFixture : IDisposable
    {
        public WorkspaceFixture(string statePath = null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = new WorkspaceHost(port, statePath);
            Host.Start();
            Url = Host.BaseUrl;
            Login = new IDSClient(Url + "ids").Login("ann@example.test", "secret");
        }

        public WorkspaceHost Host { get; }
        public string Url { get; }
        public IDSLoginResult Login { get; }
        public string Session => Login.SessionId;

        public void Dispose() => Host.Dispose();
    }
}
