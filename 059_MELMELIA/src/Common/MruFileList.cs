using MELMELIA.IO;
using MELMELIA.Settings;


namespace MELMELIA.Common
{
    /// <summary>
    /// The recently used files: entries are file paths, shortened for menus by leaving out middle
    /// folders.
    /// </summary>
    public class MruFileList : MruList
    {
        const int DefaultMaxEntries = 4;

        /// <summary>
        /// This list has no settings file, so Add, Remove and Clear change it in memory only.
        /// </summary>
        public MruFileList() :
            base(DefaultMaxEntries)
        {
        }

        public MruFileList(ISettingsStoreFolder settingsFolder, SettingsFileId settingsFileId, int maxEntries) :
            base(settingsFolder, settingsFileId, maxEntries)
        {
        }

        public override string ShortenEntryName(string fileName, int maxLength)
        {
            return PathUtils.Compact(fileName, maxLength);
        }
    }
}
