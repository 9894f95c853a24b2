using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// Helpers that let a settings folder be addressed through a SettingsFileId.
    /// </summary>
    public static class ISettingsStoreFolderExtensions
    {
        /// <summary>
        /// Opens a file from this folder. This won't create the file if it doesn't already exist.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static ISettingsFile<T> GetFile<T>(this ISettingsStoreFolder folder, SettingsFileId id)
        {
            // Uses the id's Filename. A VersionAgnostic id carries ".xml", so versioning then uses
            // that name as is.
            return folder.GetFile<T>(id.Filename);
        }
    }
}
