/*
 * Declares an asynchronous runner that takes a migrator service and completes with a
 * MigrationResult.
 */
using System.Threading.Tasks;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationProgressDialogRunner
    {
        Task<MigrationResult> RunAsync(ILibraryMigratorService migratorService);
    }
}
