/*
 * Pairs a progress view with its view model behind IMigrationProgressDialog. Show links the view
 * model to the view, sets the item total, initialises the view model, binds it and opens the view
 * with Show rather than ShowDialog. The update methods then push status text and counts into
 * view-model properties, and Close shuts the view and disposes the view model. The Cancelled event
 * stores no handlers itself; it forwards subscriptions to the view model's Canceled event.
 */
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels;
using LibraryMigrator.Server.Views;
using System;

namespace LibraryMigrator.Server.Dialogs
{
    public class MigrationProgressDialog : IMigrationProgressDialog
    {
        #region Private fields

        private readonly MigrationProgressView view;
        private readonly MigrationProgressViewModel viewModel;

        #endregion Private fields

        #region Public constructors

        public MigrationProgressDialog(MigrationProgressView migrationProgressView, MigrationProgressViewModel migrationProgressViewModel)
        {
            this.view = migrationProgressView;
            this.viewModel = migrationProgressViewModel;
        }

        #endregion Public constructors

        #region Public events

        public event EventHandler<EventArgs> Cancelled
        {
            add { this.viewModel.Canceled += value; }
            remove { this.viewModel.Canceled -= value; }
        }

        #endregion Public events

        #region Public methods

        public void Show(int totalComponents)
        {
            this.viewModel.View = this.view;
            this.viewModel.TotalItems = totalComponents;
            // Init runs only after View and TotalItems have been assigned.
            this.viewModel.Init();
            this.view.DataContext = this.viewModel;
            this.view.Show();
        }

        public void UpdateEntityStatus(string status)
        {
            this.viewModel.EntityStatus = status;
        }

        public void UpdateOverallStatus(string status, int processedItems)
        {
            this.viewModel.ProcessedItems = processedItems;
            this.viewModel.OverallStatus = status;
        }

        public void Close()
        {
            // The view is closed first and the view model disposed after it. The runner takes a
            // new dialog from its factory for each run.
            this.view.Close();
            this.viewModel.Dispose();
        }

        #endregion Public methods
    }
}
