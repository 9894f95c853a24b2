/*
 * Opens typed settings files through a single store container built from the system settings
 * folder; GetFile opens the named folder, then the file within it.
 */
using MELMELIA.Common;
using MELMELIA.Serialization;

namespace MELMELIA.Settings
{
	public static class AppSettings
	{
		public static ISettingsFile<T> GetFile<T>(FolderId folderId, SettingsFileId<T> fileId)
			where T : ICanSerialize
		{
			var folder = Store.OpenFolder(folderId);
			return folder.OpenFile<T>(fileId);
		}

		private static ISettingsStoreContainer CreateContainer()
		{
			return new SettingsStoreContainer(new SystemFolders());
		}

		public static ISettingsStoreContainer Store { get; } = CreateContainer();
	}
}
