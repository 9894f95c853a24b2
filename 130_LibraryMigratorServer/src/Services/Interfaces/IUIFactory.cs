/*
 * Groups two UI entry points: showing the simple migration dialog, which returns a CloseReason,
 * and activating or opening a migrator document.
 */
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Infrastructure.InversionOfControl;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IUIFactory
    {
        CloseReason ShowSimpleMigrationDialog(string libraryPath, string folderGuid, DependencyContainer container);

        ILibraryMigratorServerDocument ActivateOrOpenNewMigratorDocument();
    }
}
