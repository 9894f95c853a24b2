using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant extension (162) started by the host stand-in as the README runs it, with the .NET Framework
    /// release value in a registry of its own (MONO_REGISTRY_PATH).
    /// </summary>
    public class OpenDftAssistantTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melnotro-assistant-" + Guid.NewGuid().ToString("N"));

        public OpenDftAssistantTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private (int exitCode, string output) RunHost(string registry, params string[] arguments)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string host = Path.Combine(bin, "Host.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : host, (mono ? "\"" + host + "\" " : "") + string.Join(" ", arguments))
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            using (Process process = Process.Start(start))
            {
                // A start that stops at a message box would wait for ever: it is ended and fails the test.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    Assert.True(false, "The host did not finish: " + output.Result + error.Result);
                }
                return (process.ExitCode, output.Result + error.Result);
            }
        }

        [Fact]
        public void OpenDftAssistant_opens_the_assistant_panel_on_the_project_the_host_holds()
        {
            string registry = Path.Combine(m_dir, "registry");
            string key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v4", "full");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"Release\" type=\"int\">528040</value>\n</values>\n");
            File.WriteAllText(Path.Combine(m_dir, "Board.PrjPcb"), "[Document1]\nDocumentPath=Sheet1.SchDoc\n");
            File.WriteAllText(Path.Combine(m_dir, "Sheet1.SchDoc"), "[U1]\nComment=CPLD\nPin.1=TDI,Input\nPin.2=TDO,Output\n[J1]\nPin.1=TDI\nPin.2=TDO\n");

            var (exitCode, output) = RunHost(registry, "MELMELIA.Melnotro.dll", "SellaTor", "OpenDftAssistant", "--project", "\"" + Path.Combine(m_dir, "Board.PrjPcb") + "\"", "--exit");

            Assert.Contains("[server] SellaTor started as SellaTor", output);
            Assert.Contains("[view] SellaTor shown", output);
            Assert.Equal(0, exitCode);
        }
    }
}
