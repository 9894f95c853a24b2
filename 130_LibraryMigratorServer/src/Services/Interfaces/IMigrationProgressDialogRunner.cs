/*
 * Runs a migration while a progress dialog tracks it and returns the migration's result when the
 * run finishes.
 */
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;
using System.Threading.Tasks;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationProgressDialogRunner
    {
        Task<MigrationResult> RunAsync(ILibraryMigratorService migratorService);
    }
}
