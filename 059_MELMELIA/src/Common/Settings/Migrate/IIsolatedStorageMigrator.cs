namespace MELMELIA.Common.Settings.Migrate
{
    /// <summary>
    /// Migrates settings from isolated storage.
    /// </summary>
    internal interface IIsolatedStorageMigrator
    {
        /// <summary>
        /// Migrate settings.
        /// </summary>
        void MigrateSettings();
    }
}
