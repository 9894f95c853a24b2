using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ComponentSync.Core;
using WorkspaceServer;

namespace Sync.Tests
{
    /// <summary>
    /// A temporary folder with the workspace server stand-in on a free local port, from which the
    /// executor program is run the way the scheduled task starts it.
    /// </summary>
    public sealed class SyncRun : IDisposable
    {
        public SyncRun(string vaultParameters)
        {
            Folder = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var state = Path.Combine(Folder, "state.json");
            File.WriteAllText(state, "{\"Vault\":{\"GUID\":\"V-1\",\"HRID\":\"Workspace\",\"Parameters\":\"" + vaultParameters + "\"}}");

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = new WorkspaceHost(port, state);
            Host.Start();
        }

        public string Folder { get; }

        public WorkspaceHost Host { get; }

        /// <summary>The server address as a configuration stores it.</summary>
        public string Address => Host.BaseUrl.TrimEnd('/');

        public int ExitCode { get; private set; }

        public string Output { get; private set; }

        /// <summary>The per-run log file the executor wrote for the configuration, if any.</summary>
        public string Log { get; private set; }

        public void Execute(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ComponentSync.Executor.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var arguments = (onMono ? new[] { exe } : new string[0]).Concat(args).Select(a => "\"" + a + "\"");
            var start = new ProcessStartInfo(onMono ? "mono" : exe, string.Join(" ", arguments))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Folder
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                Output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                ExitCode = process.ExitCode;
            }

            // NLog puts a relative log path (no common documents folder here) under the program's folder.
            if (args.Length == 1)
            {
                var name = Path.GetFileNameWithoutExtension(args[0]);
                var logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(Utility.GenerateExecutionLogFilePath(name)));
                var logFile = Directory.Exists(logFolder) ? Directory.GetFiles(logFolder, name + " - *.log").SingleOrDefault() : null;
                if (logFile != null)
                {
                    Log = File.ReadAllText(logFile);
                    File.Delete(logFile);
                }
            }
        }

        public void Dispose()
        {
            Host.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
