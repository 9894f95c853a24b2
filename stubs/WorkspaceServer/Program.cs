// Stand-in for the maker's workspace server: serves the workspace services' calls over HTTP on 127.0.0.1 and answers them from what it was sent.
using System;
using System.Threading;

namespace WorkspaceServer
{
    internal static class Program
    {
        /// <summary>WorkspaceServer.exe PORT [STATE.json]</summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: WorkspaceServer.exe PORT [STATE.json]");
                return 2;
            }

            using (var server = new WorkspaceHost(port, args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("Workspace server stand-in listening on " + server.BaseUrl);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            return 0;
        }
    }
}
