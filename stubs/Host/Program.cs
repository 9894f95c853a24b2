// Stand-in for the CAD host: starts one plug-in server and runs one of its commands, as the host does from a menu.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Melnotro.HostStandIn
{
    public static class Program
    {
        private const string Usage =
            "Host <plugin.dll> <Server> <Process> [\"Name=Value|Name2=Value2\"] [--options file.ini] [--option Name=Value]... " +
            "[--server Name=plugin.dll]... [--project file|folder]... [--document path]... [--open path]... [--exit]";

        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>
        /// Exit code 0 when the command ran, 1 when it or the host reported an error, 2 when the
        /// server did not start, 64 on a wrong command line.
        /// </summary>
        public static int Run(string[] args, TextWriter output)
        {
            var positional = args.TakeWhile(a => !a.StartsWith("--")).ToList();
            var switches = args.Skip(positional.Count).ToList();
            if (positional.Count < 3 || positional.Count > 4)
            {
                output.WriteLine(Usage);
                return 64;
            }

            string optionsFile = null;
            var exitAtOnce = false;
            var settings = new System.Collections.Generic.List<Action<HostClient, IniFile>>();
            var opened = new System.Collections.Generic.List<string>();
            for (var i = 0; i < switches.Count; i++)
            {
                var name = switches[i];
                if (name == "--exit")
                {
                    exitAtOnce = true;
                    continue;
                }
                if (i + 1 >= switches.Count)
                {
                    output.WriteLine(Usage);
                    return 64;
                }
                var value = switches[++i];
                switch (name)
                {
                    case "--options":
                        optionsFile = value;
                        break;
                    case "--option":
                        settings.Add((c, o) => o.Set(InternalOptions.Section, Before(value), After(value), false));
                        break;
                    case "--server":
                        settings.Add((c, o) => c.RegisterServer(Before(value), PluginPath(After(value))));
                        break;
                    case "--project":
                        settings.Add((c, o) => c.Workspace.AddProject(value));
                        break;
                    case "--document":
                        settings.Add((c, o) => c.Workspace.AddFreeDocument(value));
                        break;
                    case "--open":
                        opened.Add(value);
                        break;
                    default:
                        output.WriteLine(Usage);
                        return 64;
                }
            }

            var options = new IniFile(optionsFile);
            var client = new HostClient(options, output);
            client.RegisterServer(positional[1], PluginPath(positional[0]));
            foreach (var setting in settings)
            {
                setting(client, options);
            }

            if (VaultExplorerHost.IsExplorerServer(positional[1]))
            {
                return VaultExplorerHost.Run(client, PluginPath(positional[0]), positional[2], positional.Count > 3 ? positional[3] : string.Empty, output);
            }

            if (OutputJobs.IsOutputJobServer(positional[1]))
            {
                return OutputJobs.Run(client, PluginPath(positional[0]), positional[2], positional.Count > 3 ? positional[3] : string.Empty, output);
            }

            if (!client.StartServer(positional[1]))
            {
                return 2;
            }
            // The host's schematic editor runs from the start (after the plug-in's server, which stays the first one).
            client.StartServer(SchServer.Name);

            // Documents named by --open are opened (kind from the file extension) before the
            // command runs; the last one is the focused document whose view the command gets.
            foreach (var path in opened)
            {
                client.OpenDocument(string.Empty, Path.GetFullPath(path));
            }

            // A process given as Server:Process (e.g. the host's own Client:SetupPreferences) is
            // sent as it is.
            var process = positional[2].Contains(":") ? positional[2] : positional[1] + ":" + positional[2];
            var parameters = new StringBuilder(positional.Count > 3 ? positional[3] : string.Empty);
            client.SendMessage(new StringBuilder(process), parameters, parameters.Length, client.GetCurrentView());
            output.WriteLine("[result] " + parameters);
            client.RunPostedMessages();

            if (!exitAtOnce && Application.OpenForms.Cast<Form>().Any(f => f.Visible))
            {
                Application.Run(new OpenFormsContext());
            }
            client.Shutdown();
            return client.ErrorCount > 0 ? 1 : 0;
        }

        private static string Before(string pair)
        {
            var separator = pair.IndexOf('=');
            return separator < 0 ? pair : pair.Substring(0, separator);
        }

        private static string After(string pair)
        {
            var separator = pair.IndexOf('=');
            return separator < 0 ? string.Empty : pair.Substring(separator + 1);
        }

        /// <summary>
        /// A plug-in is found as given, else in the host's own (output) folder.
        /// </summary>
        private static string PluginPath(string file)
        {
            return File.Exists(file) ? Path.GetFullPath(file) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        /// <summary>
        /// Runs the message loop while a plug-in window is open.
        /// </summary>
        private class OpenFormsContext : ApplicationContext
        {
            private readonly Timer timer = new Timer { Interval = 250 };

            public OpenFormsContext()
            {
                timer.Tick += (s, e) =>
                {
                    if (!Application.OpenForms.Cast<Form>().Any(f => f.Visible))
                    {
                        timer.Stop();
                        ExitThread();
                    }
                };
                timer.Start();
            }
        }
    }
}
