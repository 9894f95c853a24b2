using System.IO;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Serialization;

namespace MELMELIA.Settings
{
	/// <summary>
	/// Root of the settings store; each FolderId maps to a subdirectory of the base directory.
	/// </summary>
	public class SettingsStoreContainer : ISettingsStoreContainer
	{
		/// <param name="folders">
		///     Base directory under which our store will be created.  Can use the same
		///     base dir as the #License store.
		/// </param>
		public SettingsStoreContainer(ISystemFolders folders)
			: this(folders.Settings)
		{
		}

		public SettingsStoreContainer(string baseDir)
		{
			m_baseDir = baseDir;

			// Creates the base directory once, at construction, with IO errors passed through
			// WrapIoExceptions.
			IoHelpers.WrapIoExceptions(() =>
			{
				if (!Directory.Exists(m_baseDir))
				{
					Directory.CreateDirectory(m_baseDir);
				}
			});
		}

		public ISettingsStoreFolder OpenFolder(FolderId folder)
		{
			// Returns a new folder object on each call; nothing is cached, so the directory check
			// runs every time.
			return new SettingsStoreFolder(Path.Combine(m_baseDir, folder.ToString()));
		}

		private readonly string m_baseDir;
	}
}
