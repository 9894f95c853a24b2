/*
 * Lets callers open a file in a folder using a typed SettingsFileId<T>.
 */
using MELMELIA.Serialization;

namespace MELMELIA.Settings
{
	public static class ISettingsStoreFolderExtensions
	{
		public static ISettingsFile<T> OpenFile<T>(this ISettingsStoreFolder folder, SettingsFileId<T> id)
		{
			return folder.OpenFile<T>(id);
		}
	}
}
