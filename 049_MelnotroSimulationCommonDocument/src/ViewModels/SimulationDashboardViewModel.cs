/*
 * Coordinates the simulation dashboard for one document. The constructor creates the repository,
 * subscribes to its events and builds the helper updaters. Initialize then builds the model and
 * the four step view models, links them to the updaters, loads the config and refreshes
 * everything, running at most once. Server view notifications trigger refreshes when the document
 * is activated, changed or, for SDF documents, painted. The static activeSimulationDashboard and
 * currentAnalysis are shared by all instances, so an analysis launched from one dashboard updates
 * whichever dashboard was activated last. Activating one step deactivates all the others.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Preparation;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Results;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Verification;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels
{
    public class SimulationDashboardViewModel : NotifyPropertyChangedBase, IServerViewNotificationHandler
    {
        /// <summary>
        /// Shared by every instance. SetActiveSimulationDashboard sets it on document activation or
        /// on an SDF paint.
        /// </summary>
        private static SimulationDashboardViewModel activeSimulationDashboard;

        /// <summary>
        /// Type of the analysis currently running, or None between runs. It is replayed on document
        /// activation, so a newly activated dashboard shows the running analysis.
        /// </summary>
        private static SimulationResultType currentAnalysis;

        public static SimulationDashboardViewModel GetActiveSimulationDashboard()
        {
            return activeSimulationDashboard;
        }

        private DXP.ServerDocumentReference documentReference;
        private SimulationModel simulationModel;
        private SimulationModelUpdater simulationModelUpdater;
        private SimulationResultsUpdater simulationResultsUpdater;
        private PostprocessorExpressionsUpdater postprocessorExpressionsUpdater;
        private SimulationDashboardConfigManager simulationDashboardConfigManager;
        /// <summary>
        /// True when the document is an ISDFDocument. Such dashboards disable verification and
        /// preparation and start on the analysis step.
        /// </summary>
        private bool isSdfPanel;

        public SimulationDashboardViewModel(DXP.ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;
            // The repository and its event subscriptions exist from construction, but the model it
            // builds is only created in Initialize.
            Repository = new DataRepository(documentReference);
            Repository.OnAnalysisLaunching += OnAnalysisLaunching;
            Repository.OnAnalysisLaunched += OnAnalysisLaunched;
            Repository.OnShowResult += OnShowResult;
            Repository.OnLoadProfile += OnLoadProfile;
            Repository.OnRemoveResult += OnRemoveResult;
            Repository.OnResultLockChanged += OnResultLockChanged;
            Repository.OnStartVerification += OnStartVerification;
            Repository.OnGetVerificationSuccessful += OnGetVerificationSuccessful;
            Repository.OnRunAllAnalyzes += OnRunAllAnalyzes;
            Repository.OnUpdateParametricSweepList += UpdateParametricSweepList;
            Repository.OnUpdateProbeDisplayValues += UpdateProbeDisplayValues;

            // The updaters and config manager receive the repository now. Their SimulationModel,
            // settings and view model links are filled in by Initialize.
            simulationModelUpdater = new SimulationModelUpdater(documentReference) {Repository = Repository};
            simulationDashboardConfigManager = new SimulationDashboardConfigManager(Repository, documentReference)
                {DashboardViewModel = this};

            SimulationSteps = new ObservableCollectionEx<BaseStepViewModel>();

            DataSourceTypes = new ObservableCollectionEx<KeyValuePair<string, DataSource>>();
            simulationResultsUpdater = new SimulationResultsUpdater(documentReference);
            postprocessorExpressionsUpdater = new PostprocessorExpressionsUpdater(Repository, documentReference);
            isSdfPanel = documentReference.Document is SDFInterfaces.ISDFDocument;
            initialized = false;
        }

        private bool initialized;

        /// <summary>
        /// Its signature fits a RoutedEventHandler, and ReceiveNotification also calls it with null
        /// arguments. The initialized flag makes repeated calls return at once. Order: model,
        /// updater links, settings, data sources, steps, event hookup, config load, refresh.
        /// </summary>
        public void Initialize(object sender, RoutedEventArgs e)
        {
            if (initialized)
            {
                return;
            }

            simulationModel = Repository.ConstructModel();

            simulationModelUpdater.SimulationModel = simulationModel;

            simulationResultsUpdater.SimulationModel = simulationModel;

            postprocessorExpressionsUpdater.SimulationModel = simulationModel;

            // A single settings model, built from the analysis step, is shared by the model
            // updater and the config manager.
            var settingsModel = Repository.ConstructAnalysisSettingsModel(simulationModel.AnalysisSetupStep);
            simulationModelUpdater.AdvancedSettings = settingsModel;
            simulationDashboardConfigManager.AdvancedSettings = settingsModel;

            using (DataSourceTypes.DeclareSuppressChangeEventsBlock())
            {
                foreach (var value in EnumHelper<DataSource>.GetValues(DataSource.Document))
                {
                    DataSourceTypes.Add(new KeyValuePair<string, DataSource>(EnumHelper.GetDisplayValue(value), value));
                }
            }

            // The order of the adds sets the display order: verification, preparation, analysis,
            // results.
            using (SimulationSteps.DeclareSuppressChangeEventsBlock())
            {
                var verificationViewModel = new VerificationViewModel(simulationModel.VerificationStep, Repository);
                SimulationSteps.Add(verificationViewModel);
                simulationModelUpdater.VerificationViewModel = verificationViewModel;

                var preparationViewModel = new PreparationViewModel(simulationModel.PreparationStep, Repository);
                SimulationSteps.Add(preparationViewModel);
                simulationModelUpdater.PreparationViewModel = preparationViewModel;

                var analysisViewModel = new AnalysisViewModel(simulationModel.AnalysisSetupStep, simulationModel, Repository);
                SimulationSteps.Add(analysisViewModel);
                simulationModelUpdater.AnalysisViewModel = analysisViewModel;
                postprocessorExpressionsUpdater.AnalysisViewModel = analysisViewModel;
                simulationDashboardConfigManager.AnalysisViewModel = analysisViewModel;

                var simulationResultsViewModel = new SimulationResultsViewModel(simulationModel.ResultsStep, Repository);
                SimulationSteps.Add(simulationResultsViewModel);
                simulationResultsUpdater.SimulationResultsViewModel = simulationResultsViewModel;

                // SDF documents disable verification and preparation and open on the analysis
                // step. Other documents open on verification.
                if (isSdfPanel)
                {
                    verificationViewModel.IsEnabled = false;
                    preparationViewModel.IsEnabled = false;
                    // This runs before the StepActivated subscriptions below, so OnStepActivated
                    // is not called here. It is not needed, because only one step has been made
                    // active.
                    analysisViewModel.IsActive = true;
                }
                else
                {
                    verificationViewModel.IsActive = true;
                }
            }

            // Hooked up only after the initial activation. From here on, activating any step
            // deactivates the others.
            foreach (var vm in SimulationSteps)
            {
                vm.StepActivated += OnStepActivated;
            }

            // The config is loaded before the first refresh, so that refresh works on the loaded
            // settings.
            simulationDashboardConfigManager.LoadConfig();

            SimulationModelNeedsUpdate();

            simulationResultsUpdater.Update();

            simulationModelUpdater.AnalysisViewModel?.UpdateEnabled();

            // Until now the getter fell back to Project because the model was null. Bindings are
            // told to re-read it now that the model exists.
            OnPropertyChanged(nameof(CurrentDataSource));
            // The flag is set last, so an exception earlier in the method leaves it false.
            initialized = true;
        }

        /// <summary>
        /// Keeps a single active step. Setting IsActive to false on the others raises no
        /// StepActivated, so this handler does not re-enter.
        /// </summary>
        private void OnStepActivated(object sender, BaseStepViewModel viewModel)
        {
            foreach (var step in SimulationSteps)
            {
                if (step != viewModel)
                {
                    step.IsActive = false;
                }
            }
        }

        public IRepository Repository { get; }
        public ObservableCollectionEx<KeyValuePair<string, DataSource>> DataSourceTypes { get; }
        public bool SuppressCurrentDataSourceModified { get; set; }

        public DataSource CurrentDataSource
        {
            // Returns Project until Initialize has built the model. The setter does nothing until
            // then.
            get => simulationModel?.CurrentDataSource ?? DataSource.Project;
            set
            {
                if (simulationModel == null)
                {
                    return;
                }

                simulationModel.CurrentDataSource = value;
                // Passes false when SuppressCurrentDataSourceModified is set. This lets callers
                // switch the source without the config manager treating it as a user modification.
                simulationDashboardConfigManager.UpdateConfigOnDataSourceChanged(!SuppressCurrentDataSourceModified);
                // A new source needs fresh verification and step data, then fresh results and a
                // fresh operating point display on the schematic.
                SimulationModelNeedsUpdate();
                simulationResultsUpdater.Update();
                simulationModelUpdater.AnalysisViewModel?.OperationPointSimulation?.UpdateDisplayOnSchematicData();
                OnPropertyChanged(nameof(CurrentDataSource));
            }
        }

        public bool DisableAffectTo => !isSdfPanel;

        /// <summary>
        /// Both verification warnings require invalid data. They differ only by whether the first
        /// verification has happened, so at most one of them is true.
        /// </summary>
        public bool ShowVerificationWarning => !Repository.IsDataInValidState() && !Repository.BeforeFirstVerification();

        public bool ShowVerificationWarningFirstLauch =>
            !Repository.IsDataInValidState() && Repository.BeforeFirstVerification();

        private ICommand startVerificationCommand;

        public ICommand StartVerificationCommand => startVerificationCommand ?? (startVerificationCommand = new SimpleCommand(StartVerification));

        /// <summary>
        /// The unassigned-models warning stays hidden while the verification warning is shown.
        /// </summary>
        public bool ShowNotAssignedModelsWarning => !ShowVerificationWarning && Repository.NeedToAutoAssignModels();

        private ICommand autoAssignModelsCommand;

        public ICommand AutoAssignModelsCommand => autoAssignModelsCommand ?? (autoAssignModelsCommand = new SimpleCommand(AutoAssignModels));

        private void SimulationModelNeedsUpdate()
        {
            SetNeedVerification();
            simulationModelUpdater.UpdatePreparationAndAnalysisSteps();
        }

        /// <summary>
        /// The warning properties are computed from repository state and raise no notification of
        /// their own. After flagging the repository, each one is announced and the dependent view
        /// models are refreshed.
        /// </summary>
        private void SetNeedVerification()
        {
            Repository.SetNeedVerification();
            OnPropertyChanged(nameof(ShowVerificationWarning));
            OnPropertyChanged(nameof(ShowVerificationWarningFirstLauch));
            OnPropertyChanged(nameof(ShowNotAssignedModelsWarning));
            simulationModelUpdater.VerificationViewModel?.UpdateStatus();
            simulationModelUpdater.AnalysisViewModel?.UpdateEnabled();
        }

        private void StartVerification()
        {
            Repository.StartVerification();
        }

        private void AutoAssignModels()
        {
            Repository.AutoAssignModels();
        }

        public ObservableCollectionEx<BaseStepViewModel> SimulationSteps { get; }

        /// <summary>
        /// Codes registered through GetRegisteredViewNotificationCodes and dispatched in
        /// ReceiveNotification. The two public codes are visible to other code.
        /// </summary>
        private const int CodeDocumentActivated = 29;

        private const int CodeDocumentChanged = 44;

        private const int CodeOnPaintSdf = 20;
        public const int CodeEditGlobalParameters = 32768;
        public const int CodeRunAllAnalyzes = 32769;

        public int[] GetRegisteredViewNotificationCodes()
        {
            return new[] {CodeDocumentActivated, CodeDocumentChanged, CodeOnPaintSdf,
                CodeEditGlobalParameters, CodeRunAllAnalyzes };
        }

        public void ReceiveNotification(RT_ClientServerInterface.INotification notification)
        {
            // Ignores any notification that is not a view notification, and every notification
            // while the "SchSimulationDashboard" panel is closed.
            if (!(notification is RT_ClientServerInterface.IViewNotification viewNotification) || !DXP.GlobalVars.GUIManager.GetPanelIsOpen("SchSimulationDashboard"))
            {
                return;
            }

            switch (viewNotification.GetCode())
            {
                case CodeDocumentActivated:
                    // Initializes lazily on the first activation, in case the view has not done so
                    // yet.
                    if (!initialized)
                    {
                        Initialize(this, null);
                    }

                    // On activation, only the Project source forces re-verification.
                    if (CurrentDataSource == DataSource.Project)
                    {
                        SetNeedVerification();
                    }

                    simulationDashboardConfigManager.UpdateConfigOnDocumentActivated();

                    simulationModelUpdater.UpdatePreparationAndAnalysisSteps();

                    simulationResultsUpdater.Update();

                    simulationModelUpdater.AnalysisViewModel?.UpdateEnabled();

                    simulationModelUpdater.AnalysisViewModel?.UpdateCurrentAnalysis(currentAnalysis);

                    simulationModelUpdater.AnalysisViewModel?.OperationPointSimulation?.UpdateDisplayOnSchematicData();

                    // The activated document's dashboard becomes the one that analysis start and
                    // finish events update.
                    SetActiveSimulationDashboard();

                    break;
                case CodeDocumentChanged:
                    SimulationModelNeedsUpdate();
                    break;
                case CodeOnPaintSdf:
                    // Does nothing for non-SDF dashboards or for the dashboard that is already
                    // active, so repeated paints do not refresh again. Otherwise it repeats the
                    // activation refresh, without re-verification or the operating point display.
                    if (!isSdfPanel || GetActiveSimulationDashboard() == this)
                    {
                        break;
                    }

                    simulationDashboardConfigManager.UpdateConfigOnDocumentActivated();

                    simulationModelUpdater.UpdatePreparationAndAnalysisSteps();

                    simulationModelUpdater.AnalysisViewModel?.UpdateCurrentAnalysis(currentAnalysis);

                    simulationResultsUpdater.Update();
                    SetActiveSimulationDashboard();
                    break;
                case CodeEditGlobalParameters:
                    // Opens analysis settings on global parameters. Nothing happens if the
                    // analysis view model or its command is null.
                    var mode = AdvancedSettingsOpenMode.GlobalParameters;
                    simulationModelUpdater.AnalysisViewModel?.RunAnalysisSettingsCommand?.Execute(mode);
                    break;
                case CodeRunAllAnalyzes:
                    Repository.RunAllAnalyzes();
                    break;
            }
        }

        /// <summary>
        /// The postprocessor methods pass their arguments unchanged to
        /// postprocessorExpressionsUpdater.
        /// </summary>
        public void PostprocessorAddExpression(string chartId, string expression, int plotIndex)
        {
            postprocessorExpressionsUpdater.AddExpression(chartId, expression, plotIndex);
        }

        public void PostprocessorSetExpression(string chartId, string oldExpression, string newExpression, int oldPlotIndex,
            int newPlotIndex)
        {
            postprocessorExpressionsUpdater.SetExpression(chartId, oldExpression, newExpression, oldPlotIndex, newPlotIndex);
        }

        public void PostprocessorRemoveExpression(string chartId, string expression, int plotIndex)
        {
            postprocessorExpressionsUpdater.RemoveExpression(chartId, expression, plotIndex);
        }

        public void PostprocessorMovePlot(string chartId, int from, int to)
        {
            postprocessorExpressionsUpdater.MovePlot(chartId, from, to);
        }

        public void PostprocessorRemovePlot(string chartId, int index)
        {
            postprocessorExpressionsUpdater.RemovePlot(chartId, index);
        }

        void SetActiveSimulationDashboard()
        {
            activeSimulationDashboard = this;
        }

        /// <summary>
        /// Acts on the active dashboard, not on this instance, because the dashboard that launched
        /// the analysis may not be the one being shown.
        /// </summary>
        void NotifyAnalysisStarted()
        {
            activeSimulationDashboard?.simulationModelUpdater.AnalysisViewModel?.UpdateCurrentAnalysis(currentAnalysis);

            activeSimulationDashboard?.simulationResultsUpdater.Update();
        }

        void NotifyAnalysisFinished()
        {
            activeSimulationDashboard?.simulationModelUpdater.AnalysisViewModel?.UpdateCurrentAnalysis(SimulationResultType.None);
        }

        /// <summary>
        /// Prepares results on this dashboard and records the analysis type in the shared field
        /// before notifying. The active dashboard therefore reads the new value.
        /// </summary>
        private void OnAnalysisLaunching(object sender,
            DataRepository.LaunchAnalysisEventArgs e)
        {
            simulationResultsUpdater.BeforeLaunchAnalysis(e.ResultType, e.HideAllCharts);
            currentAnalysis = e.ResultType;
            NotifyAnalysisStarted();
        }

        /// <summary>
        /// Clears the shared analysis type once the launch completes, so later activations show no
        /// running analysis.
        /// </summary>
        private void OnAnalysisLaunched(object sender, SimulationResultType resultType)
        {
            simulationResultsUpdater.AfterLaunchAnalysis(resultType);
            currentAnalysis = SimulationResultType.None;
            NotifyAnalysisFinished();
        }

        private void OnShowResult(object sender, SimulationResult result)
        {
            simulationResultsUpdater.ShowResult(result);
        }

        /// <summary>
        /// Loads the config saved under the result's name, then opens the analysis tab that matches
        /// the result type.
        /// </summary>
        private void OnLoadProfile(object sender, SimulationResult result)
        {
            simulationDashboardConfigManager.LoadResult(result.Name);
            OpenAnalysisByType(result.Type);
        }

        /// <summary>
        /// Activating the analysis step deactivates the other steps through OnStepActivated. Any
        /// type not listed below leaves just the analysis step active, with no sub-simulation
        /// selected.
        /// </summary>
        private void OpenAnalysisByType(SimulationResultType resultType)
        {
            var simulationViewModel = simulationModelUpdater.AnalysisViewModel;
            simulationViewModel.IsActive = true;
            switch (resultType)
            {
                case SimulationResultType.OperationPoint:
                    simulationViewModel.OperationPointSimulation.IsActive = true;
                    break;
                case SimulationResultType.DCSweep:
                    simulationViewModel.DcSweepSimulation.IsActive = true;
                    break;
                case SimulationResultType.ACSweep:
                    simulationViewModel.AcSweepSimulation.IsActive = true;
                    break;
                case SimulationResultType.Transient:
                    simulationViewModel.TransientSimulation.IsActive = true;
                    break;
            }
        }

        private void OnRemoveResult(object sender, SimulationResult result)
        {
            simulationResultsUpdater.RemoveResult(result);
        }

        private void OnResultLockChanged(object sender, SimulationResult result)
        {
            simulationResultsUpdater.LockResult(result);
        }

        /// <summary>
        /// Warnings are refreshed both before and after the verification step is updated. Success
        /// is then written into e by reusing OnGetVerificationSuccessful.
        /// </summary>
        private void OnStartVerification(object sender, DataRepository.VerificationEventArgs e)
        {
            OnPropertyChanged(nameof(ShowVerificationWarning));
            OnPropertyChanged(nameof(ShowVerificationWarningFirstLauch));

            simulationModelUpdater.UpdateVerificationStep();

            OnPropertyChanged(nameof(ShowNotAssignedModelsWarning));
            simulationModelUpdater.AnalysisViewModel?.UpdateEnabled();

            OnGetVerificationSuccessful(sender, e);
        }

        /// <summary>
        /// Success requires no verification warning and both checks Done. For example, electrical
        /// Done with component not Done gives false, and a null verification view model also gives
        /// false. SDF dashboards always report success.
        /// </summary>
        private void OnGetVerificationSuccessful(object sender, DataRepository.VerificationEventArgs e)
        {
            var verificationViewModel = simulationModelUpdater.VerificationViewModel;
            e.Successfull = !ShowVerificationWarningFirstLauch
                            && !ShowVerificationWarning
                            && verificationViewModel?.ElectricalCheckStepStatus == StepStatus.Done
                            && verificationViewModel?.ComponentCheckStepStatus == StepStatus.Done;
            e.Successfull = e.Successfull || isSdfPanel;
        }

        /// <summary>
        /// If verification did not succeed, the verification step is brought to the front so the
        /// user sees why.
        /// </summary>
        private void OnRunAllAnalyzes(object sender, DataRepository.VerificationEventArgs e)
        {
            if (!e.Successfull && simulationModelUpdater.VerificationViewModel != null)
            {
                simulationModelUpdater.VerificationViewModel.IsActive = true;
            }
        }

        /// <summary>
        /// A changed parametric sweep list invalidates earlier verification.
        /// </summary>
        private void UpdateParametricSweepList(object sender, AdvancedSettingsModel settings)
        {
            simulationModelUpdater.UpdateParametricSweepList(settings);
            SetNeedVerification();
        }

        private void UpdateProbeDisplayValues(object sender, System.EventArgs e)
        {
            simulationModelUpdater.UpdateProbeDisplayValues();
        }
    }
}
