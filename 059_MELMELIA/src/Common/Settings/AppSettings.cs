using MELMELIA.Common.Settings.Migrate;
using MELMELIA.Reflection;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// This is the main interface for opening settings, folders and files. Don't try and create or directly use any
    /// other classes. Nobody should be using IsolatedStorage in this company!
    /// </summary>
    public static class AppSettings
    {
        #region Public methods

        /// <summary>
        /// This is your interface to the settings system.
        /// </summary>
        public static ISettingsStoreContainer Store
        {
            // Created once on first use of AppSettings. Creating it may set up the settings folder
            // and run migration.
            get { return m_container; }
        }

        /// <summary>
        /// Retrieves a file - need to not make LOOSE SettingsFileId classes anymore.
        /// </summary>
        public static ISettingsFile<T> GetFile<T>(FolderId folderId, string filename)
        {
            // Opening a folder creates its directory on disk if it is missing.
            var folder = m_container.OpenFolder(folderId);

            return folder.GetFile<T>(filename);
        }

        #endregion // Public methods
        #region Construction

        private static readonly ISettingsStoreContainer m_container = CreateContainer();

        /// <summary>
        /// The migrator runs only when the base settings directory did not exist yet.
        /// </summary>
        private static ISettingsStoreContainer CreateContainer()
        {
            return new SettingsStoreContainer(new SystemFolders(),
                (string baseDir) => new IsolatedStorageMigrator(baseDir));
        }

        #endregion // Construction
    }
}
