using System.IO;
using System.Text;
using RT_ClientServerInterface;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// The host stand-in starts a plug-in server from the output folder and runs a command of it.
    /// </summary>
    public class HostTests
    {
        private static string Run(params string[] args)
        {
            var output = new StringWriter();
            Melnotro.HostStandIn.Program.Run(args, output);
            return output.ToString();
        }

        [Fact]
        public void Host_RunsAPluginCommandByNameAndReportsTheParametersItWroteBack()
        {
            var output = Run(typeof(GreeterFactory).Assembly.Location, "Greeter", "Greet", "Name=Ada", "--exit");

            Assert.Contains("[result] Name=Ada|Greeting=Hello Ada", output);
        }

        [Fact]
        public void Host_OpensABoardInItsPcbEditor()
        {
            var board = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".PcbDoc");
            File.WriteAllText(board, string.Empty);
            try
            {
                // The first server started (the plug-in's) is not asked to open the board.
                var output = Run(typeof(GreeterFactory).Assembly.Location, "Greeter", "Greet", "Name=Ada", "--open", board, "--exit");

                Assert.Contains("[server] PCB started", output);
                Assert.DoesNotContain("[error]", output);
            }
            finally
            {
                File.Delete(board);
            }
        }

        [Fact]
        public void ServerDocument_AnnouncesARenameButNotToOrFromATemporaryName()
        {
            var output = new StringWriter();
            DXP.GlobalVars.Client = new Melnotro.HostStandIn.HostClient(new Melnotro.HostStandIn.IniFile(null), output);
            var document = new DXP.ServerDocument(null, "PCB", "a.PcbDoc");

            document.SetFileName("a.$$$");
            document.SetFileName("b.PcbDoc");
            document.SetFileName("c.PcbDoc");

            // Code 4 (name changing) carries the old name.
            Assert.Equal("[notification] melnotro.dxp.document code=4 file=b.PcbDoc" + output.NewLine, output.ToString());
        }

        [Fact]
        public void Utils_RemovesFilesLockedByAnotherUserFromTheCallersList()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"))).FullName;
            var locked = Path.Combine(folder, "a.SchDoc");
            var free = Path.Combine(folder, "b.SchDoc");
            try
            {
                File.WriteAllLines(DXP.Utils.GetOwnershipFileName(locked), new[] { "ComputerName=other-pc", "UserName=bob", "ProcessID=1" });
                var files = new System.Collections.Generic.List<string> { locked, free };

                DXP.Utils.FileOwnershipRemoveFilesOwnedByOther(files, TFileOwnershipWarningLevel.WARNING_NONE);

                Assert.Equal(new[] { free }, files);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Utils_CutsAndMatchesANotificationPrefix()
        {
            Assert.Equal("Opened", DXP.Utils.CutNotificationLeft("Document.Opened", "Document"));
            Assert.True(DXP.Utils.NotificationStartsFrom("Document.Opened", "Document"));
        }
    }

    /// <summary>
    /// A plug-in as the host finds one: a factory handed the client, returning a server module
    /// whose command reads and writes the host's parameter string.
    /// </summary>
    public class GreeterFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new GreeterModule(client);
        }
    }

    public class GreeterModule : DXP.ServerModule
    {
        public GreeterModule(IClient client) : base(client, "Greeter")
        {
        }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("Greet", Greet);
        }

        private static void Greet(IServerDocumentView view, StringBuilder parameters)
        {
            var name = string.Empty;
            DXP.Utils.GetParamterValue(parameters.ToString(), "Name", ref name);
            var result = parameters.ToString();
            DXP.Utils.SetParamterValue(ref result, "Greeting", "Hello " + name);
            parameters.Clear().Append(result);
        }
    }
}
