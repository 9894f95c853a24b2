/*
 * Hosts the simple-migration view and its view model. The constructor binds them and subscribes to
 * the view's ViewLoaded event, whose handler calls Prepare. ShowDialog first calls Setup with the
 * library path and folder id and then shows the view modally. Afterwards callers read CloseReason,
 * which is taken live from the view model.
 */
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using LibraryMigrator.Server.ViewModels;
using LibraryMigrator.Server.ViewModels.SimpleMigration;
using System;

namespace LibraryMigrator.Server.Dialogs
{
    class SimpleMigrationDialog : ISimpleMigrationDialog
    {
        #region Private fields

        private readonly ISimpleMigrationView view;
        private readonly SimpleMigrationViewModel viewModel;

        #endregion Private fields

        #region Public constructors

        public SimpleMigrationDialog(ISimpleMigrationView view, SimpleMigrationViewModel viewModel)
        {
            this.view = view;
            this.viewModel = viewModel;

            this.view.DataContext = viewModel;
            this.view.ViewLoaded += this.ViewLoadedHandler;
        }

        #endregion Public constructors

        #region Public properties

        public CloseReason CloseReason => this.viewModel.CloseReason;

        #endregion Public properties

        #region Private methods

        private void ViewLoadedHandler(object sender, EventArgs e)
        {
            this.viewModel.Prepare();
        }

        #endregion Private methods

        #region Public methods

        public void ShowDialog(string libraryPath, string folderGuid)
        {
            // Setup runs before the view is shown, so any ViewLoaded raised while showing calls
            // Prepare on a view model that is already set up.
            this.viewModel.Setup(libraryPath, folderGuid);
            this.view.ShowDialog();
        }

        #endregion Public methods
    }
}
