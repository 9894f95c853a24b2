using System;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.Settings
{
	public static class SettingsFileVersioning
	{
		/// <summary>
		/// Finds a filename to migrate i.e. Another settings file on disk that has a lower version
		/// number than <paramref name="fileId" />
		/// </summary>
		/// <param name="folder">Target folder</param>
		/// <param name="fileId">Desired settings file</param>
		/// <returns>Filename of settings to migrate from, with no folder component.  null if none found</returns>
		internal static string FindMigrationFilename(this IDirectSettingsStoreFolder folder, SettingsFileId fileId)
		{
			// Find all suitable versions to migrate from, as files may exist in several different versions
			// Find all version numbers present
			var minVersion = new Version(0, 0);
			// Upper bound for migration sources; keep it equal to the version in
			// GetThisVersionFilename.
			var justBefore = new Version(3, 13);

			string retval = null;

			// Match XUltraReporter.xml and XUltraReporter.1.11.xml and capture the version number
			var findMatches = new Regex("^" + Regex.Escape(fileId.Filename) + @"(?:\.(\d+\.\d+))?\.xml$");

			// The glob also returns names like "Reports.xml"; the regex rejects them.
			foreach (var file in folder.FindFiles(fileId.Filename + "*.xml"))
			{
				// Only two-part versions match, so "Report.3.13.1.xml" is ignored.
				var m = findMatches.Match(file);
				if (m.Success)
				{
					var strFileVersion = m.Groups[1].Value;
					var fileVersion = strFileVersion.Length == 0 ? new Version(0, 1) : new Version(strFileVersion);		// 0.1 is v3.0

					// Must be: a later version than current migration target, but no later than the version requested
					if (fileVersion > minVersion && fileVersion <= justBefore)
					{
						// Keeps the highest version up to the bound. Version compares numerically:
						// from Report.xml, Report.3.9.xml, Report.3.12.xml and Report.4.0.xml it
						// picks 3.12, because 3.12 > 3.9 and 4.0 exceeds 3.13.
						minVersion = fileVersion;
						retval = file;
					}
				}
			}

			// Look for version-agnostic filename ?
			if (retval == null)
			{
				var desiredAgnosticFilename = GetVersionAgnosticFilename(fileId.Filename);
				var newAgnosticFilename = folder.FindFiles(desiredAgnosticFilename);
				if (newAgnosticFilename.Any())
					retval = desiredAgnosticFilename;
			}
			return retval;
		}

		/// <summary>
		/// <para>Finds the desired xml filename e.g. 'XUltraReporter.3.13.xml' or 'XUltraReporter.xml'</para>
		/// </summary>
		/// <param name="fileId">Desired settings file</param>
		/// <returns>Desired settings xml filename, with no folder component</returns>
		public static string GetFilename(SettingsFileId fileId)
		{
			// Any scope other than Version maps to the version-free name, so such files are shared
			// across versions and never migrated.
			return fileId.Scope != SettingsFileScope.Version
				? GetVersionAgnosticFilename(fileId.Filename)
				: GetThisVersionFilename(fileId.Filename);
		}

		/// <summary>
		/// Returns a versioned filename for a specific MELMELIA version
		/// </summary>
		/// <param name="filenameBase">filename with no extension or version number</param>
		/// <returns>File name e.g. XUltraReporter.3.13.xml</returns>
		public static string GetThisVersionFilename(string filenameBase)
		{
			return GetVersionFilename(filenameBase, new Version(3, 13));
		}

		public static string GetVersionFilename(string filenameBase, Version version)
		{
			// The version text must be two dot-separated numbers, or FindMigrationFilename's
			// pattern will not find this file later.
			return $"{filenameBase}.{version.ToMelmeliaRelease().OfLength(2)}.xml";
		}

		public static string GetVersionAgnosticFilename(string filenameBase)
		{
			return $"{filenameBase}.xml";
		}
	}
}
