using System;
using System.IO;

namespace MELMELIA.Settings
{
	public class SettingsFileId
	{
		/// <summary>
		/// A filename connected with this settings file.  Does not include any extension or
		/// version number
		/// </summary>
		public string Filename { get; }

		/// <summary>
		/// The file scope i.e. whether it can be shared between versions
		/// </summary>
		public SettingsFileScope Scope { get; }

		/// <summary>
		/// Defaults to version scope, which puts the version in the filename and allows migration.
		/// </summary>
		public SettingsFileId(string filename)
			: this(filename, SettingsFileScope.Version)
		{
		}

		public SettingsFileId(string filename, SettingsFileScope scope)
		{
			// Drops the directory and the last extension: "cfg/Report.xml" becomes "Report", but
			// "Report.3.13.xml" becomes "Report.3.13".
			Filename = Path.GetFileNameWithoutExtension(filename);
			Scope = scope;
		}

		public override string ToString() => $"{Filename} [{Scope}]";
	}
}
