/*
 * Modal dialog for a simple migration of one library path and folder. CloseReason shows afterwards
 * whether the user cancelled or chose to migrate.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface ISimpleMigrationDialog
    {
        #region Public properties

        CloseReason CloseReason { get; }

        void ShowDialog(string libraryPath, string folderGuid);

        #endregion Public properties
    }

    public enum CloseReason
    {
        Cancel,
        Migration,
    }
}
