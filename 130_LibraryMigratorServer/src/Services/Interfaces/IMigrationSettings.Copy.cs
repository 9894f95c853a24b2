/*
 * Exposes a read-only flag telling whether migration covers models only.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationSettings
    {
        bool IsModelOnlyMigration { get; }
    }
}
