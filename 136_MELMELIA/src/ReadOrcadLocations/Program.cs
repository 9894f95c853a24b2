/*
 * Looks up uninstall registry entries for each listed install ID under both the native and
 * WOW6432Node uninstall paths, checking the current user hive before local machine, and prints the
 * hive, key and version of each entry that has an install location. It then prints HOME and starts
 * SetOrcadPluginLocation.exe elevated, passing whether any entry was found, and waits for it. Both
 * registry helpers always read through the 64-bit view.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using MELMELIA.Common;

namespace ReadOrcadLocations {
	internal static class Program {
		private static void Main () {
			bool found = FindOrcadLocations ();

			PrintHomePath ();

			SetOrcadTargetInNewProcess (found);
		}

		/// <summary>
		/// Tries every ID against both paths, so up to six keys are read; found stays true once any
		/// key has a location.
		/// </summary>
		private static bool FindOrcadLocations () {
			// 64bit orcad, then 32bit orcad (16.6 & 17.2)
			string[] orcadUuids = { "2D444666-5875-4B28-9ED8-15F750802BF5", "FFAF5136-3901-43D7-8471-CD154C3545B6", "E9FAF8AA-E1A9-4792-A2A3-4C9438A27319" };
			// must run as admin otherwise this location is virtualised by windows & throws error
			string[] uninstallKeys = { @"Software\Microsoft\Windows\CurrentVersion\Uninstall\", @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" };

			bool found = false;

			foreach (string uuid in orcadUuids) {
				foreach (string uninstallKey in uninstallKeys) {
					string regKey = uninstallKey + "{" + uuid + "}";
					string location;
					var hive = GetRegistryString (regKey, "InstallLocation", out location);

					if (location != null) {
						// Throws when a key has a location but neither hive holds a DWORD version
						// value, which ends the program before the target tool is started.
						var major = GetRegistryInt (regKey, "VersionMajor");
						var minor = GetRegistryInt (regKey, "VersionMinor");

						Console.WriteLine (string.Format ("{0} {1}, {2}.{3}", hive, regKey, major, minor));

						found = true;
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Returns CurrentUser only when that hive held a string; otherwise it returns LocalMachine
		/// even if data is still null, so callers test data, not the hive.
		/// </summary>
		private static RegistryHive GetRegistryString (string regKey, string name, out string data) {
			GetRegistryStringInHive (regKey, RegistryHive.CurrentUser, name, out data);

			if (data != null) {
				return RegistryHive.CurrentUser;
			}

			GetRegistryStringInHive (regKey, RegistryHive.LocalMachine, name, out data);

			return RegistryHive.LocalMachine;
		}

		private static void GetRegistryStringInHive (string regKey, RegistryHive hive, string name, out string data) {
			data = null;

			// open 64 bit registry (works on 32 & 64 bit OSs)
			using (RegistryKey rootKey = RegistryKey.OpenBaseKey (hive, RegistryView.Registry64)) {
				// OpenSubKey gives null for an absent key, and a non-string value fails the
				// as-cast; both leave data null.
				using (RegistryKey key64bit = rootKey.OpenSubKey (regKey, RegistryKeyPermissionCheck.ReadSubTree)) {
					if (key64bit != null) {
						string existing = key64bit.GetValue (name) as string;
						if (existing != null) {
							data = existing;
						}
					}
				}
			}
		}

		private static int GetRegistryInt (string regKey, string name) {
			int data;

			if (GetRegistryIntInHive (regKey, RegistryHive.CurrentUser, name, out data)) {
				return data;
			}

			if (GetRegistryIntInHive (regKey, RegistryHive.LocalMachine, name, out data)) {
				return data;
			}

			throw new Exception ("Couldn't find expected registry value for " + regKey + " " + name);
		}

		private static bool GetRegistryIntInHive (string regKey, RegistryHive hive, string name, out int data) {
			data = 0;

			// open 64 bit registry (works on 32 & 64 bit OSs)
			using (RegistryKey rootKey = RegistryKey.OpenBaseKey (hive, RegistryView.Registry64)) {
				using (RegistryKey key64bit = rootKey.OpenSubKey (regKey, RegistryKeyPermissionCheck.ReadSubTree)) {
					if (key64bit != null) {
						var existing = key64bit.GetValue (name);

						// Only a REG_DWORD value boxes as int; QWORD or string values count as
						// missing.
						if (existing is int) {
							data = (int) existing;
							return true;
						}
					}
				}
			}

			return false;
		}

		private static void PrintHomePath () {
			var home = Environment.GetEnvironmentVariable ("HOME");
			Console.WriteLine (string.Format ("%HOME% is set to: {0}", home));
		}

		private static void SetOrcadTargetInNewProcess (bool installed) {
			// The "runas" verb asks for elevation and only works with UseShellExecute; the
			// argument is "True" or "False", which the target parses with bool.Parse.
			var startInfo = new ProcessStartInfo ("SetOrcadPluginLocation.exe") {
				Arguments = installed.ToString (),
				UseShellExecute = true,
				Verb = "runas"
			};
			var process = Process.Start (startInfo);
			// Start may return null, in which case there is no process to wait for.
			process?.WaitForExit ();
		}
	}
}
