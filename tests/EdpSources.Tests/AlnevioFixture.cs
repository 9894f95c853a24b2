using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Melnotro.Alnevio;
using WorkspaceServer;

namespace EdpSources.Tests
{
    /// <summary>Starts the workspace server stand-in with the part data of AlnevioState.json.</summary>
    public sealed class AlnevioFixture : IDisposable
    {
        private readonly string statePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public AlnevioFixture()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlnevioState.json"), statePath);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = new WorkspaceHost(port, statePath);
            Host.Start();
            // Signed-in cookies are cached per user name for the whole process, so each server gets its own user.
            Client = new AlnevioClient(new Uri(Host.BaseUrl + "alnevio"), "tester" + port, "secret");
        }

        public WorkspaceHost Host { get; }

        public AlnevioClient Client { get; }

        public void Dispose()
        {
            Host.Dispose();
            File.Delete(statePath);
        }
    }
}
