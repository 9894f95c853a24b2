using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace MelPrograms.Tests
{
    /// <summary>The OrCAD helper programs: ReadOrcadLocations lists the installs and starts SetOrcadPluginLocation.</summary>
    public class OrcadCaptureTests
    {
        private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{2D444666-5875-4B28-9ED8-15F750802BF5}";

        [Fact]
        public void ReadOrcadLocations_lists_an_installed_Capture_and_starts_the_location_setter()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UninstallKey))
            {
                key.SetValue("InstallLocation", Path.GetTempPath());
                key.SetValue("VersionMajor", 17);
                key.SetValue("VersionMinor", 2);
            }
            try
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                string exe = Path.Combine(bin, "ReadOrcadLocations.exe");
                bool mono = Type.GetType("Mono.Runtime") != null;
                var start = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "")
                {
                    WorkingDirectory = bin,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    RedirectStandardError = true,
                };
                using (Process process = Process.Start(start))
                {
                    process.StandardInput.Close();
                    string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                    Assert.True(process.WaitForExit(30000));

                    Assert.Contains("CurrentUser " + UninstallKey + ", 17.2", output);
                    // The location setter runs in the same console and offers to restore the installed path.
                    Assert.Contains("3) Restore installed plugin path", output);
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(UninstallKey, false);
            }
        }
    }
}
