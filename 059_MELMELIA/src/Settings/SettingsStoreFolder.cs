/*
 * Maps settings file names to paths inside one directory, which the constructor creates if absent,
 * and hands out SettingsFile objects that read and write through the direct-folder interface.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Serialization;

namespace MELMELIA.Settings
{
	internal class SettingsStoreFolder :
		ISettingsStoreFolder,
		IDirectSettingsStoreFolder
	{
		public SettingsStoreFolder(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}

			m_dirPath = dirPath;
		}

		#region ISettingsStore members

		ISettingsFile<T> ISettingsStoreFolder.OpenFile<T>(SettingsFileId fileId)
		{
			return new SettingsFile<T>(this, fileId);
		}

		#endregion

		#region IDirectSettingsStore members

		void IDirectSettingsStoreFolder.Delete([NotNull] string filename)
		{
			IoHelpers.WrapIoExceptions(() =>
			{
				var fullPath = GetFullPath(filename);
				// Deleting a file that does not exist does nothing.
				if (File.Exists(fullPath))
				{
					File.Delete(fullPath);
				}
			});
		}

		bool IDirectSettingsStoreFolder.Exists(string filename)
		{
			return IoHelpers.WrapIoExceptions(() =>
			{
				var fullPath = GetFullPath(filename);
				return File.Exists(fullPath);
			});
		}

		IEnumerable<string> IDirectSettingsStoreFolder.FindFiles(string pattern)
		{
			// Joins the directory and the pattern with one separator before globbing, e.g.
			// directory "Cfg" and pattern "X*.xml" give "Cfg\X*.xml" on Windows; the matches are
			// then reduced to bare file names.
			var dirBase = m_dirPath + ((m_dirPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				? ""
				: Path.DirectorySeparatorChar.ToString());
			dirBase += pattern;
			return Globber.Glob(dirBase).Select(f => Path.GetFileName(f));
		}

		Stream IDirectSettingsStoreFolder.Read(string filename)
		{
			return Open(filename, FileMode.Open);
		}

		Stream IDirectSettingsStoreFolder.Write(string filename)
		{
			// FileMode.Create truncates an existing file, so each save replaces the whole content.
			return Open(filename, FileMode.Create);
		}

		private Stream Open(string filename, FileMode mode)
		{
			var fullPath = GetFullPath(filename);
			return IoHelpers.WrapIoExceptions(() => File.Open(fullPath, mode));
		}

		#endregion

		private string GetFullPath(string filename)
		{
			return Path.Combine(m_dirPath, filename);
		}

		/// <summary>
		/// Shows only the last path segment, the folder's own name.
		/// </summary>
		public override string ToString() => Path.GetFileName(m_dirPath);

		private readonly string m_dirPath;
	}
}
