/*
 * Shows a modal migration report. Show rejects a null result, gives the view model its view and
 * the report rows, loads the result into it, binds it as the view's data context, and then blocks
 * in ShowDialog until the user closes the view.
 */
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels;
using LibraryMigrator.Server.Views;
using System;
using System.Collections.Generic;

namespace LibraryMigrator.Server.Dialogs
{
    public class MigrationReportDialog : IMigrationReportDialog
    {
        #region Private fields

        private readonly MigrationReportView view;
        private readonly MigrationReportViewModel viewModel;

        #endregion Private fields

        #region Public constructors

        public MigrationReportDialog(MigrationReportView view, MigrationReportViewModel viewModel)
        {
            this.view = view;
            this.viewModel = viewModel;
        }

        #endregion Public constructors

        #region Public methods

        public void Show(MigrationResult migrationResult, List<ReportData> reportDatas)
        {
            if (migrationResult == null)
            {
                throw new ArgumentNullException(nameof(migrationResult));
            }

            this.viewModel.View = this.view;
            // Only migrationResult is checked for null; reportDatas is passed on as given.
            this.viewModel.ReportDatas = reportDatas;
            this.viewModel.LoadFromResult(migrationResult);
            // DataContext is assigned after LoadFromResult, so the bindings attach to a view model
            // that is already filled.
            this.view.DataContext = viewModel;
            this.view.ShowDialog();
        }

        #endregion Public methods
    }
}
