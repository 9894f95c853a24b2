/*
 * Roots the settings store at one base directory and opens a folder beneath it for each FolderId,
 * named by the FolderId's ToString.
 */
using System;
using System.IO;
using MELMELIA.Common.Settings.Migrate;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings
{
    internal class SettingsStoreContainer : ISettingsStoreContainer
    {
        #region Fields
        
        private readonly string m_baseDir;

        #endregion // Fields
        #region Construction

        public SettingsStoreContainer(ISystemFolders folders, Func<string, IIsolatedStorageMigrator> migratorFactory)
            : this(folders.Settings, migratorFactory)
        {
        }

        /// <summary>
        /// Migration runs only when the base directory had to be created. A failure is logged
        /// rather than thrown, so the store still works, and because the directory then exists the
        /// migration is not retried on the next run.
        /// </summary>
        public SettingsStoreContainer(string baseDir, Func<string, IIsolatedStorageMigrator> migratorFactory)
        {
            m_baseDir = baseDir;
            IoHelpers.WrapIoExceptions(() =>
            {
                if (!Directory.Exists(m_baseDir))
                {
                    Directory.CreateDirectory(m_baseDir);

                    // This is our first time running - migrate the settings we need
                    try
                    {
                        var migrator = migratorFactory(m_baseDir);
                        migrator.MigrateSettings();
                    }
                    catch (Exception ex)
                    {
                        OutputSource.Error.Write("Failed to migrate settings: {0}\n", ex);
                    }
                }
            });
        }

        #endregion // Construction
        #region ISettingsStoreContainer Members

        public ISettingsStoreFolder OpenFolder(Settings.FolderId folder)
        {
            // A new SettingsStoreFolder is built on every call, and its constructor creates the
            // directory if it is missing.
            return new SettingsStoreFolder(Path.Combine(m_baseDir, folder.ToString()));
        }

        #endregion
    }
}
