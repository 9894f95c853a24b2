/*
 * Coordinates the advanced migration screen by switching between an analyze stage and a browse
 * stage, and by wiring commands to a shared ILibraryMigratorService. The same service instance is
 * handed to the analyze, browse and preview view models through their factories when the object is
 * constructed. A browse-stage request to add libraries starts Analyze, which shows the analyze
 * stage, awaits analysis and then returns to Browse. Browse reloads the browse list and the
 * migration preview. Most commands are enabled only while the browse stage is current. Migration
 * first validates, then asks for confirmation when there are violations, then runs a progress
 * dialog and shows a report.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.Violations;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.Utils;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Violations;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TaskDialogIcon = DXP.TaskDialogIcon;
using TaskDialogResult = DXP.TaskDialogResult;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration
{
    /// <summary>
    /// Owns the migrator service, which it disposes on replacement or in Dispose, and owns the
    /// event subscriptions on the current browse-stage view model.
    /// </summary>
    public class AdvancedMigrationViewModel : NotifyPropertyChangedBase, IDisposable
    {
        private const string DefaultConfigurationFileName = "LibrariesConfiguration.lmcfg";

        /// <summary>
        /// These factories take the migrator service so that every stage view model works on the
        /// same service instance.
        /// </summary>
        private readonly Func<ILibraryMigratorService, IMigrationStage_AnalyzeViewModel> analyzeStageVmFactory;
        private readonly Func<ILibraryMigratorService, IMigrationStage_BrowseViewModel> browseStageVmFactory;
        private readonly Func<ILibraryMigratorService, IMigrationPreviewViewModel> migrationPreviewVmFactory;
        private readonly Func<IMigrationProgressDialogRunner> progressDialogRunnerFactory;
        private readonly Func<IMigrationReportDialog> reportDialogFactory;
        private readonly IMessagePanelAdapter messagePanelAdapter;
        private readonly ITaskDialog taskDialog;
        private readonly IMessageBox messageBox;
        private readonly IInteractionService interactionService;

        private INotifyPropertyChanged currentStageViewModel;
        private IMigrationPreviewViewModel migrationPreviewViewModel;
        private ILibraryMigratorService migratorService;
        private IMigrationStage_AnalyzeViewModel analyzeStageViewModel;
        private IMigrationStage_BrowseViewModel browseStageViewModel;
        private bool isUiEnabled = true;

        /// <summary>
        /// The service must be assigned before CreateViewModels runs, because the factories receive
        /// the current MigratorService. The commands are created last, so their can-execute checks
        /// always find the stage view models already set.
        /// </summary>
        public AdvancedMigrationViewModel(
            ILibraryMigratorService newMigratorService,
            Func<ILibraryMigratorService, IMigrationStage_AnalyzeViewModel> analyzeStageVmFactory,
            Func<ILibraryMigratorService, IMigrationStage_BrowseViewModel> browseStageVmFactory,
            Func<ILibraryMigratorService, IMigrationPreviewViewModel> migrationPreviewVmFactory,
            Func<IMigrationProgressDialogRunner> progressDialogRunnerFactory,
            Func<IMigrationReportDialog> reportDialogFactory,
            IMessagePanelAdapter messagePanelAdapter,
            ITaskDialog taskDialog,
            IMessageBox messageBox,
            IInteractionService interactionService)
        {
            // At construction the backing field is still null, so the setter disposes nothing
            // here.
            MigratorService = newMigratorService;
            this.analyzeStageVmFactory = analyzeStageVmFactory;
            this.browseStageVmFactory = browseStageVmFactory;
            this.migrationPreviewVmFactory = migrationPreviewVmFactory;
            this.progressDialogRunnerFactory = progressDialogRunnerFactory;
            this.reportDialogFactory = reportDialogFactory;
            this.messagePanelAdapter = messagePanelAdapter;
            this.taskDialog = taskDialog;
            this.messageBox = messageBox;
            this.interactionService = interactionService;

            CreateViewModels();

            AddSourcesCommand = new SimpleCommand(AddSources, CanAddSource);
            RefreshCommand = new SimpleCommand(Refresh, CanRefresh);
            SetUpSplittingCommand = new SimpleCommand(SetUpLibrarySplitting, CanSetUpSplitting);
            ValidateCommand = new SimpleCommand(() => Validate(), CanValidate);
            MigrateCommand = new AsyncCommand(MigrateAsync, CanMigrate);
            ShowInteractivePropertiesCommand = new SimpleCommand(ShowInteractiveProperties);
            ChooseFootprintModelLocationCommand = new RelayCommand<ViolationComponentFootprintNotFound>(ChooseFootprintModelLocation, CanChooseFootprintModelLocation);
        }

        public bool CanExportConfiguration => MigratorService.CanExportConfiguration;
        public bool CanImportConfiguration => MigratorService.CanImportConfiguration;

        public INotifyPropertyChanged CurrentStageViewModel
        {
            get { return currentStageViewModel; }
            private set
            {
                // IsBrowseStage is derived from this property, so it is notified together with it;
                // otherwise bindings to IsBrowseStage would go stale.
                this.SetAndNotifyChangedProperties(ref currentStageViewModel, value, "CurrentStageViewModel", "IsBrowseStage");
            }
        }

        public bool IsBrowseStage => CurrentStageViewModel is IMigrationStage_BrowseViewModel;

        public IMigrationPreviewViewModel MigrationPreviewViewModel
        {
            get { return migrationPreviewViewModel; }
            private set
            {
                Set(ref migrationPreviewViewModel, value);
            }
        }

        public bool IsUiEnabled
        {
            get { return isUiEnabled; }
            set
            {
                Set(ref isUiEnabled, value);
            }
        }

        public event EventHandler<EventArgs> LibrarySelectionChanged;

        public event EventHandler<EventArgs> DataRefreshed;

        #region AddSourcesCommand
        public ICommand AddSourcesCommand { get; }
        private void AddSources()
        {
            this.BrowseStageViewModel.AddSources();
        }

        private bool CanAddSource()
        {
            return IsBrowseStage;
        }
        #endregion

        #region RefreshCommand
        public ICommand RefreshCommand { get; }
        /// <summary>
        /// The service refreshes first. DataRefreshed listeners and the preview reload then run
        /// under a wait cursor, which is disposed even if one of them throws.
        /// </summary>
        private void Refresh()
        {
            MigratorService.Refresh();

            using (var waiter = new WaitCursor())
            {
                this.DataRefreshed?.Invoke(this, EventArgs.Empty);

                MigrationPreviewViewModel.Reload();
            }
        }

        private bool CanRefresh()
        {
            return IsBrowseStage;
        }
        #endregion

        #region ChooseFootprintModelLocationCommand
        public ICommand ChooseFootprintModelLocationCommand { get; }
        private bool CanChooseFootprintModelLocation(ViolationComponentFootprintNotFound violation)
        {
            return violation != null;
        }

        /// <summary>
        /// Asks the service to set a footprint model location for the violation's component. The
        /// refresh then runs only when RefreshCommand allows it, which means only in the browse
        /// stage.
        /// </summary>
        private void ChooseFootprintModelLocation(ViolationComponentFootprintNotFound violation)
        {
            MigratorService.ChooseFootprintModelLocation(violation.GetServerComponent(), violation.Name);

            if (RefreshCommand.CanExecute(null))
            {
                RefreshCommand.Execute(null);
            }
        }
        #endregion

        #region SetUpSplittingCommand
        public ICommand SetUpSplittingCommand { get; }
        /// <summary>
        /// The direct cast throws when the current stage is not the browse stage; CanSetUpSplitting
        /// guards against that when the method is invoked through the command.
        /// </summary>
        private void SetUpLibrarySplitting()
        {
            ((IMigrationStage_BrowseViewModel)this.CurrentStageViewModel).SetUpSplitting();
        }

        private bool CanSetUpSplitting()
        {
            var browseViewModel = this.CurrentStageViewModel as IMigrationStage_BrowseViewModel;
            return browseViewModel != null && browseViewModel.CanSetUpSplitting();
        }
        #endregion

        #region ValidateCommand
        public ICommand ValidateCommand { get; }
        /// <summary>
        /// The returned success flag comes from the service's Validate and is separate from the
        /// violation count. The message panel is cleared even when there are no violations, so
        /// messages from an earlier run disappear.
        /// </summary>
        private bool Validate()
        {
            bool success = MigratorService.Validate();

            messagePanelAdapter.Clear();

            var violations = MigratorService.GetViolations();
            if (violations.Count > 0)
            {
                messagePanelAdapter.ShowMessages(violations);
            }

            MigrationPreviewViewModel.Reload();

            return success;
        }

        private bool CanValidate()
        {
            return IsBrowseStage && this.HasLibrariesToMigrate;
        }
        #endregion

        #region MigrateCommand
        public ICommand MigrateCommand { get; }
        /// <summary>
        /// When Validate returns false, migration stops without a dialog. When it passes,
        /// violations are fetched again, and any violation requires the user's confirmation before
        /// the migration runs.
        /// </summary>
        private async Task MigrateAsync()
        {
            if (!this.Validate())
            {
                return; // Not possible to migrate at this time
            }

            var violations = this.MigratorService.GetViolations();
            // The confirmation dialog is shown only when at least one violation exists. An empty
            // list goes straight to migration.
            if (violations.Count > 0 && !this.GetUserConfirmationBeforeRelease(violations))
            {
                return;
            }

            //
            // Starts async migration with progress-bar
            //
            var dialogRunner = progressDialogRunnerFactory();

            // The UI stays disabled while the dialog runs. If RunAsync throws, it is re-enabled
            // and no report is shown.
            IsUiEnabled = false;
            MigrationResult migrationResult;
            try
            {
                // If RunAsync throws, the exception propagates after the finally block, so no
                // report dialog is created.
                migrationResult = await dialogRunner.RunAsync(migratorService);
            }
            finally
            {
                IsUiEnabled = true;
            }

            var reportDialog = reportDialogFactory();
            // The report takes both the run's result and the service's Report.
            reportDialog.Show(migrationResult, migratorService.Report);
        }

        private bool CanMigrate()
        {
            return IsBrowseStage && this.HasLibrariesToMigrate;
        }
        #endregion

        #region ShowInteractivePropertiesCommand
        public ICommand ShowInteractivePropertiesCommand { get; }

        private void ShowInteractiveProperties()
        {
            interactionService.ShowPropertiesPanel();
        }
        #endregion

        internal void OnViewLoaded()
        {
            Browse();

            // Queuing the properties panel at ContextIdle lets it open only after the dispatcher
            // has finished higher-priority work such as the view's loading and layout.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)this.ShowInteractiveProperties);
        }

        internal void AddLibraries(string[] libraryPathes)
        {
            this.BrowseStageViewModel.AddSources(libraryPathes);
        }

        /// <summary>
        /// Assigning a new service disposes the previous one. The setter is used only in the
        /// constructor here, so the stage view models built in CreateViewModels keep the instance
        /// that was current when they were created.
        /// </summary>
        private ILibraryMigratorService MigratorService
        {
            get
            {
                return migratorService;
            }

            set
            {
                if (migratorService != null)
                {
                    migratorService.Dispose();
                }

                migratorService = value;
            }
        }

        private bool HasLibrariesToMigrate
        {
            get
            {
                // True when at least one library to process is neither marked as split nor
                // skipped. For example, three libraries where two are skipped and one is split
                // gives false, which disables Validate and Migrate.
                return MigratorService.GetLibraryListToProcess().Any(lib => !lib.Settings.IsSplitted && !lib.Settings.IsSkipped);
            }
        }

        private IMigrationStage_AnalyzeViewModel AnalyzeStageViewModel
        {
            get { return analyzeStageViewModel; }
            set { analyzeStageViewModel = value; }
        }

        private IMigrationStage_BrowseViewModel BrowseStageViewModel
        {
            get { return browseStageViewModel; }
            // Handlers are detached from the old instance before the new one is wired, so a
            // replacement never leaves duplicate subscriptions and the old view model no longer
            // calls back into this object.
            set
            {
                // Unsubscribes.
                if (browseStageViewModel != null)
                {
                    browseStageViewModel.SelectionChanged -= this.BrowseStage_SelectionChanged;
                    browseStageViewModel.LibrariesAddRequest -= this.BrowseStage_NewLibrariesToAnalyze;
                    browseStageViewModel.LibrariesChanged -= this.BrowseStage_LibrariesChanged;
                    browseStageViewModel.ConfigurationImported -= BrowseStage_ConfigurationChanged;
                }

                // Set and subscribes events.
                browseStageViewModel = value;
                if (value != null)
                {
                    value.SelectionChanged += this.BrowseStage_SelectionChanged;
                    value.LibrariesAddRequest += this.BrowseStage_NewLibrariesToAnalyze;
                    value.LibrariesChanged += this.BrowseStage_LibrariesChanged;
                    value.ConfigurationImported += BrowseStage_ConfigurationChanged;
                }
            }
        }

        private void CreateViewModels()
        {
            this.AnalyzeStageViewModel = analyzeStageVmFactory(MigratorService);
            this.BrowseStageViewModel = browseStageVmFactory(MigratorService);
            this.MigrationPreviewViewModel = migrationPreviewVmFactory(MigratorService);
        }

        /// <summary>
        /// Because this method is async void, exceptions from analysis are caught here and shown in
        /// a message box instead of escaping. Browse runs after both success and failure, so the
        /// screen always returns to the browse stage.
        /// </summary>
        private async void Analyze(string[] libraryPathes)
        {
            CurrentStageViewModel = AnalyzeStageViewModel;
            try
            {
                await AnalyzeStageViewModel.Analyze(libraryPathes);
            }
            catch (Exception error)
            {
                messageBox.ShowError(error.Message);
            }

            Browse();
        }

        /// <summary>
        /// The preview is switched to folder-structure view when the browse list holds only model
        /// libraries. Nothing in this method switches it back.
        /// </summary>
        private void Browse()
        {
            this.CurrentStageViewModel = this.BrowseStageViewModel;

            this.BrowseStageViewModel.Reload();

            if (this.BrowseStageViewModel.HasOnlyModelLibraries())
            {
                this.MigrationPreviewViewModel.IsFolderStructureView = true;
            }

            this.MigrationPreviewViewModel.Reload();
        }

        private void BrowseStage_SelectionChanged(object sender, EventArgs e)
        {
            LibrarySelectionChanged?.Invoke(this, e);
        }

        private void BrowseStage_NewLibrariesToAnalyze(object sender, LibrariesAddRequestEventArgs e)
        {
            Analyze(e.LibraryPathes);
        }

        /// <summary>
        /// The libraries the service has listed for processing are reset before the preview
        /// reloads, so the reload works from a list that includes the libraries just added.
        /// </summary>
        private void BrowseStage_LibrariesChanged(object sender, EventArgs e)
        {
            // New libraries added inside upper list, current list of libraries to migrate is obsolete.
            // Must mark as need recalcule for reload contents.
            this.MigratorService.ResetLibraryListToProcess();

            if (this.BrowseStageViewModel.HasOnlyModelLibraries())
            {
                this.MigrationPreviewViewModel.IsFolderStructureView = true;
            }

            this.MigrationPreviewViewModel.Reload();
        }

        private void BrowseStage_ConfigurationChanged(object sender, EventArgs e)
        {
            this.BrowseStageViewModel.Reload();
            this.MigrationPreviewViewModel.Reload();
        }

        /// <summary>
        /// The dialog gets a summary text built from the violations and two buttons, each with a
        /// caption line and a description line. The method returns true only when the dialog result
        /// is Button2.
        /// </summary>
        private bool GetUserConfirmationBeforeRelease(List<ViolationMessageDto> violations)
        {
            var summary = MigratorUtils.BuildValidationSummaryText(violations);

            const string MigrateButton = "Migrate" + "\n" + "Ignore violations and continue migrate operation";
            const string CancelButton = "Cancel" + "\n" + "Fix violations and try to migrate later";

            var option = taskDialog.Show(
                    summary,
                    "Do you want to continue migrate operation?",
                    new[] { MigrateButton, CancelButton },
                    TaskDialogIcon.Warning);

            return option == TaskDialogResult.Button2;
        }

        /// <summary>
        /// An analysis that is still running is cancelled through its CancelCommand before the
        /// shared service is disposed.
        /// </summary>
        public void Dispose()
        {
            (this.CurrentStageViewModel as IMigrationStage_AnalyzeViewModel)?.CancelCommand.Execute(null);

            this.MigratorService?.Dispose();
        }

        public void ExportConfiguration()
        {
            using (var dialog = new CommonSaveFileDialog())
            {
                dialog.DefaultExtension = "lmcfg";
                dialog.Filters.Add(new CommonFileDialogFilter("Library Migrator Configuration", "*.lmcfg"));
                // With exactly one library, the suggested name is that library's name with its
                // extension replaced, so "Resistors.PcbLib" becomes "Resistors.lmcfg". Any other
                // count, zero included, uses DefaultConfigurationFileName.
                dialog.DefaultFileName = this.migratorService.LibraryList.Count == 1 ? Path.GetFileNameWithoutExtension(this.migratorService.LibraryList.First().Name) + ".lmcfg" : DefaultConfigurationFileName;

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    this.migratorService.ExportConfiguration(dialog.FileName);
                }
            }
        }

        public void ImportConfiguration()
        {
            using (var dialog = new CommonOpenFileDialog())
            {
                dialog.EnsureFileExists = true;
                dialog.DefaultExtension = "lmcfg";
                dialog.Filters.Add(new CommonFileDialogFilter("Library Migrator Configuration", "*.lmcfg"));

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // Importing happens only after the file dialog returns Ok and the confirmation
                    // method returns true.
                    if (this.ConfirmImportConfiguration(dialog.FileName))
                    {
                        this.migratorService.ImportConfiguration(dialog.FileName);
                    }
                }
            }
        }

        private bool ConfirmImportConfiguration(string filePath)
        {
            var buttons = new List<string>
            {
                "Yes",
                "No"
            };

            var content = "Do you want to import configuration " + Path.GetFileName(filePath) + "?";

            // Returns true only when the task dialog result is Button2.
            return CommonHelper.RunTaskDialog("Import Configuration", content, buttons, TaskDialogIcon.Information) == TaskDialogResult.Button2;
        }
    }
}
