/*
 * Shows a dialog for a library path and folder GUID, then exposes its CloseReason.
 */
using LibraryMigrator.Infrastructure.InversionOfControl;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface ISimpleMigrationDialog
    {
        void ShowDialog(string libraryPath, string folderGuid);

        CloseReason CloseReason { get; }
    }
}
