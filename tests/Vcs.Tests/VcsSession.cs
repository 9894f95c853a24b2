using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Melnotro.HostStandIn;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using VcIoC = Melnotro.VersionControl.Contracts.IoC;

namespace Vcs.Tests
{
    /// <summary>
    /// A Git repository made with git (a bare remote and a clone holding a project of three
    /// documents, the first two committed and pushed with a Readme.txt) and the host stand-in with the
    /// VersionControl server, which finds the Git provider (Vcs_Git.dll) in the host's system
    /// folder. Under Mono the server's WPF registrations cannot load (no PresentationFramework):
    /// the rest of its start-up is run as its bootstrapper runs it, with file icons (WPF images)
    /// left out.
    /// </summary>
    public sealed class VcsSession
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "vcs-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();

        public VcsSession()
        {
            Git(Root, "init -q --bare remote.git");
            Git(Root, "clone -q remote.git work");
            Work = Path.Combine(Root, "work");
            Git(Work, "config user.email t@example.com");
            Git(Work, "config user.name Tester");
            Project = Path.Combine(Work, "Board.PrjPcb");
            File.WriteAllText(Project, "[Document1]\nDocumentPath=Top.SchDoc\n[Document2]\nDocumentPath=Board.PcbDoc\n[Document3]\nDocumentPath=Notes.txt\n");
            File.WriteAllText(Path.Combine(Work, "Top.SchDoc"), "sheet 1\n");
            File.WriteAllText(Path.Combine(Work, "Board.PcbDoc"), "board 1\n");
            File.WriteAllText(Path.Combine(Work, "Readme.txt"), "one\n");
            Git(Work, "add .");
            Git(Work, "commit -q -m first");
            Git(Work, "push -q origin HEAD");

            var options = Path.Combine(Root, "host.ini");
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(options, "[Folders]\nSystem=" + bin + "\nData=" + Path.Combine(Root, "data") + "\n[Dialogs]\nConfirmAnswer=Yes\n");
            Host = new HostClient(new IniFile(options), Output);
            Host.Workspace.AddProject(Project);
            Host.RegisterServer("VersionControl", Path.Combine(bin, "Melnotro.VersionControl.dll"));
            Started = Host.StartServer("VersionControl");
            if (!Started)
            {
                var container = VcIoC.Container;
                Melnotro.VersionControl.Contracts.Bootstrapper.Initialize(container);
                Melnotro.VersionControl.DomainServices.Bootstrapper.Initialize(container);
                container.RegisterInstance<IIconFileImageExtractorService>(null);
                var module = container.Resolve<IVersionControlServerModule>();
                container.RegisterInstance<IVcsManager>((IVcsManager)module);
                container.RegisterInstance(module as IServerSecurity);
                Module = (IServerModule)module;
                ((IVcsManager)module).CreateVcsProject(Host.Workspace.DM_GetProjectFromPath(Project), Project);
            }
            else
            {
                Module = Host.GetServerModuleByName("VersionControl");
            }
        }

        public HostClient Host { get; }
        public bool Started { get; }
        public IServerModule Module { get; }
        public string Work { get; }
        public string Project { get; }

        public IVcsProject VcsProject => Host.Workspace.DM_GetProjectFromPath(Project).DM_GetVCSProject();

        public string PathOf(string document) => Path.Combine(Work, document);

        public T Resolve<T>() => VcIoC.Container.Resolve<T>();

        /// <summary>Runs a command of the server as the host does; returns the parameters it wrote back.</summary>
        public string Run(string command, string parameters)
        {
            var buffer = new StringBuilder(parameters);
            Module.GetCommandLauncher().LaunchCommand(new StringBuilder(command), buffer, buffer.Length, null);
            return buffer.ToString();
        }

        public static string Git(string folder, string arguments)
        {
            Directory.CreateDirectory(folder);
            var start = new ProcessStartInfo("git", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                var text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
