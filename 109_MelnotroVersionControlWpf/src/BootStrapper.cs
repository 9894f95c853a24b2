/*
 * Maps the WPF views, view models and dialogs of the version-control UI to their contract
 * interfaces in a dependency container. Initialize runs one chain of Register calls on the
 * container passed in. Each call pairs an interface with the concrete type to use for it. These
 * pairings exist only after Initialize has run on that container.
 */
using Melnotro.VersionControl.Wpf.Dialogs;
using Melnotro.VersionControl.Wpf.ViewModels;
using Melnotro.VersionControl.Wpf.ViewModels.StorageManagerHistory;
using Melnotro.VersionControl.Wpf.Views;
using Melnotro.VersionControl.InversionOfControl;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;

namespace Melnotro.VersionControl.Wpf
{
    /// <summary>
    /// Holds no state, so the only effect of this class is what Initialize writes into the
    /// container passed to it.
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// Adds every pairing to the caller's container rather than creating one, so the caller
        /// keeps ownership of the container and decides when it is filled.
        /// </summary>
        public static void Initialize(DependencyContainer container)
        {
            // Most dialog features register three types: the view, its view model and the dialog
            // that hosts them. Local history also adds a separate dialog view model. The storage
            // manager, history, folder, address bar and files view models are registered without
            // views. YesAllNoDialogView is written with its namespace because the using directives
            // above do not import Dialogs.MultipleChoiceDialog.
            container
                .Register<IPreferencesVersionControlViewModel, PreferencesVersionControlViewModel>()
                .Register<IPreferencesDesignRepositoriesViewModel, PreferencesDesignRepositoriesViewModel>()
                .Register<IPreferencesLocalHistoryViewModel, PreferencesLocalHistoryViewModel>()
                .Register<IPreferencesSvnLibrariesViewModel, PreferencesSvnLibrariesViewModel>()
                .Register<IPreferencesVersionControlView, PreferencesVersionControlView>()
                .Register<IPreferencesDesignRepositoriesView, PreferencesDesignRepositoriesView>()
                .Register<IPreferencesLocalHistoryView, PreferencesLocalHistoryView>()
                .Register<IPreferencesSvnLibrariesView, PreferencesSvnLibrariesView>()

                .Register<IStorageManagerViewModel, StorageManagerViewModel>()

                .Register<IEditCommentView, EditCommentView>()
                .Register<IEditCommentViewModel, EditCommentViewModel>()
                .Register<IEditCommentDialog, EditComment>()

                .Register<IAddProjectToVcsView, AddProjectToVcsView>()
                .Register<IAddProjectToVcsViewModel, AddProjectToVcsViewModel>()
                .Register<IAddProjectToVcsDialog, AddProjectToVcs>()

                .Register<IImportToVcsView, ImportToVcsView>()
                .Register<IImportToVcsViewModel, ImportToVcsViewModel>()                
                .Register<IImportToVcsDialog, ImportToVcs>()

                .Register<IYesAllNoDialogView, Dialogs.MultipleChoiceDialog.YesAllNoDialogView>()
                .Register<IYesAllNoDialogViewModel, YesAllNoDialogViewModel>()
                .Register<IYesAllNoDialog, YesAllNo>()

                .Register<ICheckoutView, CheckoutView>()
                .Register<ICheckoutViewModel, CheckoutViewModel>()
                .Register<ICheckoutDialog, Checkout>()

                .Register<IQueryLabelView, QueryLabelView>()
                .Register<IQueryLabelViewModel, QueryLabelViewModel>()
                .Register<IQueryLabelDialog, QueryLabel>()
                
                .Register<ILocalHistoryDialogViewModel, LocalHistoryDialogViewModel>()
                .Register<ILocalHistoryDialog, LocalHistoryDialog>()
                .Register<ILocalHistoryViewModel, LocalHistoryViewModel>()
                .Register<ILocalHistoryView, LocalHistoryView>()

                .Register<IRevisionsHistoryViewModel, RevisionsHistoryViewModel>()
                .Register<ICombinedHistoryViewModel, CombinedHistoryViewModel>()

                .Register<IFoldersViewModel, FoldersViewModel>()
                .Register<IAddressBarViewModel, AddressBarViewModel>()

                .Register<IFilesViewModel, FilesViewModel>()

                .Register<IPurgeHistoryConfirmationView, PurgeHistoryConfirmationView>()
                .Register<IPurgeHistoryConfirmationViewModel, PurgeHistoryConfirmationViewModel>()
                .Register<IPurgeHistoryConfirmationDialog, PurgeHistoryConfirmation>();
        }
    }
}
