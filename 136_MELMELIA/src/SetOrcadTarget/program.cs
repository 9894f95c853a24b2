/*
 * Prints the current InstallDirectory value under the plugin key in the 64-bit local machine
 * registry, then asks for a debug or release folder beside the binaries directory, or the Capture
 * tclscripts folder under HOME, and writes the chosen path to that value. Any other key leaves the
 * registry unchanged.
 */
using System;
using MELMELIA.Common;
using Microsoft.Win32;


namespace SetOrcadTarget {
	internal static class Program {
		private static void Main (string[] args) {
			ShowPluginLocation ();

			// bool.Parse ignores case and throws on anything other than true or false; no argument
			// means not installed.
			var installed = args.Length != 0 ? bool.Parse (args [0]) : false;

			Run (installed);
			
			Console.Out.WriteLine ("");
			Console.Out.WriteLine ("Press any key to close");
			Console.ReadKey ();
		}

		private static void Run (bool captureInstalled) {
			Console.Out.WriteLine ("Set registry value for Orcad Capture Plugin install directory:");
			Console.Out.WriteLine ("1) Debug");
			Console.Out.WriteLine ("2) Release");

			if (captureInstalled) {
				Console.Out.WriteLine ("3) Restore installed plugin path");
			}

			Console.Out.WriteLine ("");

			ConsoleKeyInfo key = Console.ReadKey ();
			Console.Out.WriteLine ("");
			Console.Out.WriteLine ("");

			string target = null;

			// Option 3 is taken whenever 3 is pressed, even if it was not listed.
			if (key.KeyChar == '1' || key.KeyChar == '2') {
				// If Melmelia.BinDir were C:\app\bin, choosing 2 gives C:\app\bin\..\release\,
				// which GetFullPath resolves to C:\app\release\.
				string orcadPlugin = System.IO.Path.Combine (Melmelia.BinDir, string.Format (@"..\{0}\", key.KeyChar == '1' ? "debug" : "release"));
				target = System.IO.Path.GetFullPath (orcadPlugin);
			} else if (key.KeyChar == '3') { 
				// Restore default plugin path
				string home = Environment.GetEnvironmentVariable ("HOME");
				// Path.Combine throws if HOME is unset.
				string path = System.IO.Path.Combine (home, @"cdssetup\OrCAD_Capture\tclscripts\melmeliaDftAssistant\");
				target = Environment.ExpandEnvironmentVariables (path);
			}

			if (target == null) {
				return;
			}

			using (RegistryKey rootKey = RegistryKey.OpenBaseKey (RegistryHive.LocalMachine, RegistryView.Registry64)) {
				// CreateSubKey opens the key or creates it, so the first write works; writing
				// under local machine needs the elevation the launcher asks for.
				using (RegistryKey key64bit = rootKey.CreateSubKey (orcadRegKey64bit, RegistryKeyPermissionCheck.ReadWriteSubTree)) {
					if (key64bit != null) {
						key64bit.SetValue (installDirRegValue, target);

						Console.Out.WriteLine ("Registry key set:");
						Console.Out.WriteLine ("{0}: {1} - {2}", key64bit.ToString (), installDirRegValue, target);
					}
				}
			}
		}

		private static void ShowPluginLocation () {
			// orcad checks this registry key to determine the location
			using (RegistryKey rootKey = RegistryKey.OpenBaseKey (RegistryHive.LocalMachine, RegistryView.Registry64)) {
				// Showing the value also creates the key if absent; existing prints blank when the
				// value is missing or not a string.
				using (RegistryKey key64bit = rootKey.CreateSubKey (orcadRegKey64bit, RegistryKeyPermissionCheck.ReadWriteSubTree)) {
					if (key64bit != null) {
						string existing = key64bit.GetValue (installDirRegValue) as string;
						Console.Out.WriteLine ("Current {0}: {1}", installDirRegValue, existing);
					}
				}
			}
		}

		private const string orcadRegKey64bit = @"Software\MELMELIA\OrcadCapturePlugin";
		private const string installDirRegValue = "InstallDirectory";
	}
}
