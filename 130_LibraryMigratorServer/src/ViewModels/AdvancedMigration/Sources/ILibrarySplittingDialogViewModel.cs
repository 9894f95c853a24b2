/*
 * Initializes a splitting dialog's view model with its dialog view, the target library and the
 * migrator service.
 */
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public interface ILibrarySplittingDialogViewModel
    {
        void Init(IDialogView view, ILibrary library, ILibraryMigratorService migrator);
    }
}
