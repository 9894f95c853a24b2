/*
 * Runs one migration with a progress dialog attached. RunAsync seeds a failed default result and
 * takes a new dialog from the factory. It subscribes to the service's begin, progress and end
 * events and to the dialog's Cancelled event. Begin shows the dialog with the total, the progress
 * events update its texts, end closes it and stores the service's result, and Cancelled asks the
 * service to stop. The fields are overwritten by each RunAsync call, so overlapping runs on one
 * instance would share them.
 */
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Server.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace LibraryMigrator.Server.Services
{
    public class MigrationProgressDialogRunner : IMigrationProgressDialogRunner
    {
        #region Private fields

        /// <summary>
        /// Invoked once per run, so each migration gets its own dialog.
        /// </summary>
        private readonly Func<IMigrationProgressDialog> progressDialogFactory;
        private ILibraryMigratorService migratorService;
        private IMigrationProgressDialog progressDialog;
        private MigrationResult migrationResult;

        #endregion Private fields

        #region Public constructors

        public MigrationProgressDialogRunner(Func<IMigrationProgressDialog> progressDialogFactory)
        {
            this.progressDialogFactory = progressDialogFactory;
        }

        #endregion Public constructors

        #region Private methods

        private void MigratorService_BeginMigrationEvent(object sender, BeginMigrationEventArgs e)
        {
            this.progressDialog.Show(e.TotalItemCount);
            // Each progress handler follows its dialog update with a UIUtils.DoEvents call.
            Utils.UIUtils.DoEvents();
        }

        private void MigratorService_OverallMigrationProgressEvent(object sender, UpdateMigrationProgressEventArgs e)
        {
            this.progressDialog.UpdateOverallStatus(e.Description, e.CurrentItemIndex);
            Utils.UIUtils.DoEvents();
        }

        private void MigratorService_EntityMigrationProgressEvent(object sender, EntityMigrationProgressEventArgs e)
        {
            // Example: a description with 3 of 10 items processed gives "<description>: 3/10";
            // null event args give an empty status.
            string status = e is null ? string.Empty : $"{e.Description}: {e.ProcessedItemCount}/{e.TotalItemCount}";
            this.progressDialog.UpdateEntityStatus(status);
            Utils.UIUtils.DoEvents();
        }

        private void MigratorService_EndMigrationEvent(object sender, EndMigrationEventArgs e)
        {
            this.progressDialog.Close();
            // Replaces the default failed result. If the end event never fires, RunAsync returns
            // the default instead.
            this.migrationResult = e.Result;
        }

        private void ProgressDialog_Cancelled(object sender, EventArgs e)
        {
            // Only requests a stop; the run ends when MigrateAsync returns or throws.
            this.migratorService.StopMigration();
        }

        #endregion Private methods

        #region Public methods

        public async Task<MigrationResult> RunAsync(ILibraryMigratorService migratorService)
        {
            // Migration failed by default (safe rule)
            this.migrationResult = new MigrationResult
            {
                IsSucceed = false, ErrorMessage = "Unknown reason"
            };

            this.migratorService = migratorService;
            // A new dialog is created on every run rather than reused.
            this.progressDialog = this.progressDialogFactory.Invoke();

            migratorService.BeginMigrationEvent += this.MigratorService_BeginMigrationEvent;
            migratorService.EntityMigrationProgressEvent += this.MigratorService_EntityMigrationProgressEvent;
            migratorService.UpdateMigrationProgressEvent += this.MigratorService_OverallMigrationProgressEvent;
            migratorService.EndMigrationEvent += this.MigratorService_EndMigrationEvent;

            this.progressDialog.Cancelled += this.ProgressDialog_Cancelled;

            try
            {
                await migratorService.MigrateAsync();
            }
            catch (Exception ex)
            {
                // On an exception the dialog is closed here and the exception message replaces the
                // stored error text. That stored result is the failed default unless the end event
                // has already run.
                this.progressDialog.Close();
                this.migrationResult.ErrorMessage = ex.Message;
            }
            finally
            {
                // Handlers are removed in reverse order of subscription, on success and on failure
                // alike, so the service and the dialog keep no references to this runner after the
                // run.
                this.progressDialog.Cancelled -= this.ProgressDialog_Cancelled;

                migratorService.EndMigrationEvent -= this.MigratorService_EndMigrationEvent;
                migratorService.UpdateMigrationProgressEvent -= this.MigratorService_OverallMigrationProgressEvent;
                migratorService.EntityMigrationProgressEvent -= this.MigratorService_EntityMigrationProgressEvent;
                migratorService.BeginMigrationEvent -= this.MigratorService_BeginMigrationEvent;
            }

            return this.migrationResult;
        }
        #endregion Public methods
    }
}
