using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The designer plug-ins' entries, called as their design tools call them (stubs/DesignerHost plays the tool), each
    /// in a process of its own as the tool runs it.
    /// </summary>
    public class DesignerEntryTests
    {
        private static (int exitCode, string output) RunDesignerHost(string tool)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(bin, "DesignerHost.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + tool + " --exit")
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    Assert.True(false, "The design tool did not finish: " + output.Result + error.Result);
                }
                return (process.ExitCode, output.Result + error.Result);
            }
        }

        [Fact]
        public void Lordalia_command_opens_the_assistant_window()
        {
            var (exitCode, output) = RunDesignerHost("lordalia");

            Assert.Contains("[command] MelmeliaDftAssistant(11273-", output);
            Assert.Contains("[window] MELMELIA DFT Assistant", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void DxDesigner_load_opens_the_assistant_window()
        {
            var (exitCode, output) = RunDesignerHost("dxdesigner");

            Assert.Contains("[window] MELMELIA DFT Assistant", output);
            Assert.Equal(0, exitCode);
        }

        /// <summary>
        /// Capture's Tcl entry hands the plug-in its interpreter and starts the assistant, owned by Capture's main window
        /// (found through user32).
        /// </summary>
        [Fact]
        public void OrcadCapture_load_opens_the_assistant_window()
        {
            var (exitCode, output) = RunDesignerHost("orcad Board.dsn");

            Assert.Contains("[window] MELMELIA DFT Assistant", output);
            Assert.Equal(0, exitCode);
        }
    }
}
