/*
 * Tells whether the migration is limited to models only; MigrationSettings caches this value.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationSettings
    {
        #region Public properties

        bool IsModelOnlyMigration { get; }

        #endregion Public properties
    }
}
