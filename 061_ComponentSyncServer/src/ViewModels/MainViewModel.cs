/*
 * Coordinates the main window around one SynchronizationConfiguration by building the data mapper,
 * data-sources editor, destination and components-preview view models, then wiring their events so
 * that selection and configuration changes refresh the preview's table list and the command
 * states. InitializeAsync is the central path: it checks the destination, loads server data, and
 * lets the mapper fix the configuration while DocumentModified is suppressed. It then raises one
 * DocumentModified if the configuration changed. Server connection changes go through a
 * DelayedOperation and are rescheduled while initialization is running. IsEnabled combines the
 * initialization flags with the destination state, and UpdateEnabledStateAndCommands must run
 * after those flags change so bindings and commands re-evaluate.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Schedule;
using ComponentSync.Server.Mapping;
using ComponentSync.Server.Resources;
using ComponentSync.Server.Utility;
using ComponentSync.Server.ViewModels.DataSources;
using ComponentSync.Server.ViewModels.Preview;
using RT_LoggerInterfaces;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ComponentSync.Server.ViewModels
{
    public class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Delay handed to the DelayedOperation that runs HandleConnectionChanged whenever
        /// HandleServerConnectionChanged or a busy HandleConnectionChanged schedules it.
        /// </summary>
        private const int HandleConnectionChangedDelayMilliseconds = 1000;
        private const int AddingDataSourcesBeforeLoadingPanelDelayMilliseconds = 1000;

        private static readonly ILogger log = LoggerManager.GetLogger();
        private readonly DelayedOperation handleConnectionChanged;
        private string filePath;
        private bool isInitialized;
        /// <summary>
        /// True only while the mapper fixes issues in InitializeAsync, so each change it makes does
        /// not raise DocumentModified; a single DocumentModified follows afterwards if the
        /// configuration differs.
        /// </summary>
        private bool suspendDocumentModifiedEvent;

        /// <summary>
        /// Set both by InitializeAsync and by data-source adding; while true, IsEnabled is false,
        /// most commands are blocked and HandleConnectionChanged reschedules itself.
        /// </summary>
        private bool isInitializationInProgress;

        public MainViewModel(SynchronizationConfiguration configuration)
        {
            // Created first because the data mapper, destination and preview view models all take
            // the locator or one of its members.
            ServiceLocator = new ServiceLocator();

            Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            DataMapper = DataMapperFactory.CreateDataMapper(configuration, ServiceLocator);

            DataSourcesEditorViewModel = new DataSourcesEditorViewModel(configuration, DataMapper);
            // Started and Finished must come in pairs: if Finished is not raised after Started,
            // IsInitializationInProgress stays true and IsEnabled stays false.
            DataSourcesEditorViewModel.AddingDataSourcesStarted += (_, __) =>
            {
                IsInitializationInProgress = true;
                UpdateEnabledStateAndCommands();

                // Show 'data adding' dialog decently late, only if adding data sources takes a while.
                DialogService.ShowLoadingProgressDialog(
                    ComponentSync.Core.Resources.LocalizedStrings.MainView_InitializingDataSources,
                    string.Empty,
                    AddingDataSourcesBeforeLoadingPanelDelayMilliseconds);
            };
            DataSourcesEditorViewModel.AddingDataSourcesFinished += (_, __) =>
            {
                DialogService.HideLoadingProgressDialog();

                IsInitializationInProgress = false;
                UpdateEnabledStateAndCommands();
            };

            DestinationViewModel = new DestinationViewModel(configuration, ServiceLocator.X2Interactor);
            // Requests from the destination panel are routed through the commands, so they go
            // through the same execution path as the toolbar.
            DestinationViewModel.ChangeDestinationRequested += (_, __)
                => ChangeDestinationServerCommand.Execute(null);
            DestinationViewModel.RefreshDataRequested += (_, __) => RefreshCommand.Execute(null);

            ComponentsPreviewViewModel = new ComponentsPreviewViewModel(configuration, ServiceLocator);
            // Preview loading errors are shown against the matching table in the editor; the fixed
            // event clears the error by passing null.
            ComponentsPreviewViewModel.DataLoadingErrorOccured += (sender, args)
                => DataSourcesEditorViewModel.SetError(args.Table, args.ErrorText);
            ComponentsPreviewViewModel.DataLoadingErrorFixed += (sender, args)
                => DataSourcesEditorViewModel.SetError(args.Table, null);

            AutoSyncScheduleCommand = new RelayCommand<object>(
                AutoSyncScheduleCommandExecute,
                AutoSyncScheduleCommandCanExecute);
            ChangeDestinationServerCommand = new AsyncCommand<object>(
                ChangeDestinationServerCommandExecute,
                ChangeDestinationServerCommandCanExecute);
            RefreshCommand = new AsyncCommand<object>(
                RefreshCommandExecute,
                RefreshCommandCanExecute);
            ExecuteSynchronizationCommand = new SimpleCommand(
                ExecuteSynchronizationCommandExecute,
                ExecuteSynchronizationCommandCanExecute);

            // Selection in the editor decides which tables the preview shows.
            DataSourcesEditorViewModel.SelectionChanged += OnDataSourcesEditorViewModelSelectionChanged;

            handleConnectionChanged =
               new DelayedOperation(HandleConnectionChanged, HandleConnectionChangedDelayMilliseconds);

            // Make consistency between data source editor, configuration doc and components preview.
            Configuration.ConfigurationChanged += OnConfigurationChanged;
            // Structural add and remove events only refresh the preview tables; document-modified
            // notification comes from ConfigurationChanged.
            Configuration.DataSourceAdded += OnDataSourceChanged;
            Configuration.DataSourceRemoved += OnDataSourceChanged;
            Configuration.DataSourceTableAdded += OnDataSourceChanged;
            Configuration.DataSourceTableRemoved += OnDataSourceChanged;
            Configuration.ParameterMappingAdded += OnDataSourceChanged;
            Configuration.ParameterMappingRemoved += OnDataSourceChanged;
        }

        public SynchronizationConfiguration Configuration { get; }

        public IDataMapper DataMapper { get; }

        public string FilePath
        {
            get => filePath;
            // After storing the path, listeners are told and AutoSyncScheduleCommand is
            // re-evaluated, because it needs a rooted FilePath.
            set => SetAndRun(ref filePath, value, () =>
            {
                FilePathChanged?.Invoke(this, EventArgs.Empty);
                ((RelayCommand<object>)AutoSyncScheduleCommand).RaiseCanExecuteChanged();
            });
        }

        public bool IsInitialized
        {
            get => isInitialized;
            // IsEnabled depends on this flag, so changing it recomputes the preview tables and
            // raises SelectionChanged.
            private set => SetAndRun(ref isInitialized, value, () =>
            {
                OnDataSourcesEditorViewModelSelectionChanged(this, EventArgs.Empty);
            });
        }

        public bool IsInitializationInProgress
        {
            get => isInitializationInProgress;
            private set => Set(ref isInitializationInProgress, value);
        }

        public async Task InitializeAsync()
        {
            // Read in the finally block, so the warning, DocumentModified and info box come after
            // the flags are reset, and only when the mapper changed the configuration.
            bool configurationUpdated = false;
            try
            {
                using (new WaitCursor())
                {
                    IsInitializationInProgress = true;
                    UpdateEnabledStateAndCommands();

                    // Only a Consistent destination loads data; in any other state initialization
                    // still ends with IsInitialized true, but IsEnabled stays false.
                    DestinationViewModel.Initialize();

                    if (DestinationViewModel.DestinationState == DestinationState.Consistent)
                    {
                        try
                        {
                            await ServiceLocator.LoadServerDataAsync();
                        }
                        catch (Exception ex)
                        {
                            log.Warn($"Error while loading workspace data:\n{ex}");
                            DestinationViewModel.NotifyDestinationHasLoadingDataError();
                            // Returning here still runs the outer finally, which clears the
                            // in-progress flag, marks the model initialized and leaves
                            // configurationUpdated false; RefreshCommand also accepts the
                            // DestinationHasDataLoadingError state.
                            return;
                        }

                        suspendDocumentModifiedEvent = true;
                        try
                        {
                            // Save initial configuration to know if it has been updated while fixing issues.
                            var initialConfiguration = (SynchronizationConfiguration)Configuration.Clone();

                            await DataMapper.InitializeForExistingMappingAndFixIssuesAsync();

                            // Check if server initialization has changed the configuration.
                            if (!Equals(initialConfiguration, Configuration))
                            {
                                configurationUpdated = true;
                            }
                        }
                        finally
                        {
                            // Reset in finally so that a failing mapper call does not leave
                            // document-modified events suppressed for later edits.
                            suspendDocumentModifiedEvent = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error($"Unexpected exception while initializing {nameof(MainViewModel)}:{e}");
                // The finally block still resets the flags and commands before the exception
                // reaches the caller.
                throw;
            }
            finally
            {
                IsInitializationInProgress = false;
                // Set even after a failure or a non-consistent destination, so RefreshCommand can
                // become available.
                IsInitialized = true;
                UpdateEnabledStateAndCommands();

                if (configurationUpdated)
                {
                    log.Warn($"Configuration '{FilePath}' has been adjusted while initialization.");
                    DocumentModified?.Invoke(this, EventArgs.Empty);
                    MessageBox.ShowInfo(
                        LocalizedStrings.MainView_Message_ConfigurationHasBeenUpdatedAccordingToServerDataAndOrDatabase,
                        "Information");
                }
            }
        }

        public ServiceLocator ServiceLocator { get; }

        public DestinationViewModel DestinationViewModel { get; }

        public DataSourcesEditorViewModel DataSourcesEditorViewModel { get; }

        public ComponentsPreviewViewModel ComponentsPreviewViewModel { get; }

        /// <summary>
        /// Returns an empty array while disabled instead of the editor's selection.
        /// </summary>
        public object[] SelectedDataSourceItems => IsEnabled ? DataSourcesEditorViewModel.SelectedDataSourceItems : new object[0];

        public event EventHandler DocumentModified;
        public event EventHandler SelectionChanged;
        public event EventHandler FilePathChanged;

        #region State and commands

        /// <summary>
        /// For example, after a successful initialization with a DestinationIsDifferent state,
        /// IsEnabled stays false until the destination is changed.
        /// </summary>
        public bool IsEnabled => IsInitialized && !IsInitializationInProgress && DestinationViewModel.DestinationState == DestinationState.Consistent;

        public void HandleServerConnectionChanged()
        {
            // Only schedules the work; HandleConnectionChanged runs after the configured delay.
            handleConnectionChanged.Schedule();
        }

        private void UpdateEnabledStateAndCommands()
        {
            RaisePropertyChanged(nameof(IsEnabled));

            // The null sender is ignored; the call recomputes the preview tables for the new
            // IsEnabled value and raises SelectionChanged.
            OnDataSourcesEditorViewModelSelectionChanged(null, EventArgs.Empty);

            ChangeDestinationServerCommand.RaiseCanExecuteChanged();
            RefreshCommand.RaiseCanExecuteChanged();
            ExecuteSynchronizationCommand.RaiseCanExecuteChanged();
            ((RelayCommand<object>)AutoSyncScheduleCommand).RaiseCanExecuteChanged();
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Suppressed while the mapper adjusts the configuration during initialization.
            if (!suspendDocumentModifiedEvent)
            {
                DocumentModified?.Invoke(this, EventArgs.Empty);
            }

            // The sync command depends on whether any data source has a table, which configuration
            // changes can alter.
            ExecuteSynchronizationCommand.RaiseCanExecuteChanged();
        }

        private void OnDataSourcesEditorViewModelSelectionChanged(object sender, EventArgs e)
        {
            // While disabled, the preview gets an empty table array, so it shows nothing even if
            // the editor has a selection.
            ComponentsPreviewViewModel.DataSourceTables =
                IsEnabled ? DataSourcesEditorViewModel.GetDataSourceTablesInSelection().ToArray() : new DataSourceTable[0];
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same refresh as the selection handler but without raising SelectionChanged.
        /// </summary>
        private void OnDataSourceChanged(object sender, DataSourceEventArgs e)
        {
            ComponentsPreviewViewModel.DataSourceTables =
                IsEnabled ? DataSourcesEditorViewModel.GetDataSourceTablesInSelection().ToArray() : new DataSourceTable[0];
        }

        private async void HandleConnectionChanged()
        {
            // Instead of running alongside an ongoing initialization, the work is rescheduled and
            // checked again after the delay until the flag clears.
            if (IsInitializationInProgress)
            {
                // Call again later.
                handleConnectionChanged.Schedule();
                return;
            }

            await InitializeAsync();
        }

        #endregion State and commands

        #region AutoSyncScheduleCommand

        private string GetWindowsTasksScheduleFolder()
        {
            // The folder is chosen by the configuration's runtime type; any other type throws
            // NotSupportedException, which also makes GetScheduleService throw.
            if (Configuration is ComponentSyncConfiguration)
            {
                return "ComponentSync";
            }

            if (Configuration is PartSyncConfiguration)
            {
                return "PartSync";
            }

            throw new NotSupportedException($"Not supported type of configuration: {Configuration.GetType()}");
        }

        public ICommand AutoSyncScheduleCommand { get; }

        /// <summary>
        /// Path.IsPathRooted is false for null or a bare name such as "a.xml", so an unsaved
        /// configuration cannot be scheduled.
        /// </summary>
        private bool AutoSyncScheduleCommandCanExecute(object obj)
            => Path.IsPathRooted(FilePath) && IsEnabled;

        private void AutoSyncScheduleCommandExecute(object obj)
        {
            var schedulerViewModel = new SchedulerViewModel(GetScheduleService(), ServiceLocator.DialogManager);
            ServiceLocator.DialogManager.DisplaySchedulerDialog(schedulerViewModel);
        }

        internal ISyncScheduleService GetScheduleService()
        {
            // The executor is expected next to the running assembly; if GetDirectoryName returns
            // null, the combined path becomes the relative "ComponentSync.Executor.exe".
            var syncJobExePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                "ComponentSync.Executor.exe");

            return new SyncScheduleService(
                GetWindowsTasksScheduleFolder(),
                FilePath, // use the same file name as configuration for the task
                syncJobExePath);
        }

        #endregion AutoSyncScheduleCommand

        #region ChangeDestinationServerCommand

        public AsyncCommand<object> ChangeDestinationServerCommand { get; }

        /// <summary>
        /// Available only when the configuration points to a server other than the connected one.
        /// </summary>
        private bool ChangeDestinationServerCommandCanExecute(object obj)
            => DestinationViewModel.DestinationState == DestinationState.DestinationIsDifferent && !IsInitializationInProgress;

        private async Task ChangeDestinationServerCommandExecute(object arg)
        {
            // Confirmation is asked only when data sources exist; an empty configuration switches
            // without a prompt.
            if (Configuration.DataSources.Count > 0 &&
                !ServiceLocator.DialogManager.DisplayChangeDestinationConfirmation())
            {
                return;
            }

            // Read before switching so the log can show the target; the null-conditional covers a
            // missing server info.
            var newDestination = ServiceLocator.X2Interactor.GetServerInfo();
            try
            {
                log.Info($"Changing destination server for configuration: '{Configuration.Destination}' -> '{newDestination?.ServerInfo}'");

                DestinationViewModel.SetDestinationToCurrentServer();
                // InitializeAsync rethrows failures, which are caught below and shown as a generic
                // error after its finally block has already reset the state.
                await InitializeAsync();
            }
            catch (Exception e)
            {
                log.Error($"Unexpected error while changing destination to '{newDestination}':\n{e}");
                MessageBox.ShowError(LocalizedStrings.Error_UnknownErrorOccured, "Error");
            }
        }

        #endregion ChangeDestinationServerCommand

        #region RefreshCommand

        public AsyncCommand<object> RefreshCommand { get; }

        /// <summary>
        /// The loading-error state is accepted as well, so server data can be reloaded after a
        /// failed load.
        /// </summary>
        private bool RefreshCommandCanExecute(object obj)
            => IsInitialized
            && (DestinationViewModel.DestinationState == DestinationState.Consistent
            || DestinationViewModel.DestinationState == DestinationState.DestinationHasDataLoadingError)
            && !IsInitializationInProgress;

        private async Task RefreshCommandExecute(object arg)
        {
            await InitializeAsync();
        }

        #endregion RefreshCommand

        #region ExecuteSynchronizationCommand

        public SimpleCommand ExecuteSynchronizationCommand { get; }

        /// <summary>
        /// Requires at least one table across all data sources; for example, two data sources with
        /// no tables keep the command disabled.
        /// </summary>
        private bool ExecuteSynchronizationCommandCanExecute()
            => IsEnabled && Configuration.DataSources.SelectMany(ds => ds.Tables).Any();

        private void ExecuteSynchronizationCommandExecute()
        {
            // FilePath is not checked here; for an unsaved configuration
            // GetFileNameWithoutExtension receives null and returns null as the run name.
            log.Info($"Running synchronization from UI for: '{FilePath}'");

            // Clone current configuration and configuration file name to send it for synchronization.
            // So that changes in the server UI won't affect the sync process.
            ServiceLocator.X2Interactor.ExecuteSynchronization(
                (SynchronizationConfiguration)Configuration.Clone(),
                Path.GetFileNameWithoutExtension(FilePath));
        }

        #endregion ExecuteSynchronizationCommand
    }
}
