/*
 * Coordinates the analysis step. It builds one child view model for each of four analysis kinds
 * over the same simulation model and repository, and keeps them mutually exclusive. When any child
 * raises AnalysisActivated, every other child is set inactive. UpdateCurrentAnalysis marks the
 * running kind and turns off CanRunAnalysis on the other three; a None result clears the running
 * marks and sets all four from the repository's verification result. The three global flags write
 * through to the setup model and push a rebuilt settings model to the repository, except while
 * RunAnalysisSettings copies values back from its dialog: that push is suppressed and the settings
 * are applied once at the end.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using Melnotro.Simulation.Common.DocumentViews.Views.Analysis;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    /// <summary>
    /// The step name and status are read straight from the setup model, so this class holds no step
    /// state of its own.
    /// </summary>
    public class AnalysisViewModel : BaseStepViewModel
    {
        #region Fields
        private readonly SimulationModel simulationModel;
        private readonly AnalysisSetupModel model;
        private readonly IRepository repository;
        /// <summary>
        /// Created by the getter on first access and reused afterwards.
        /// </summary>
        private ICommand runAnalysisSettingsCommand;
        #endregion

        public AnalysisViewModel(AnalysisSetupModel model, SimulationModel simulationModel, IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;

            // Starts false, so flag changes made from the UI are forwarded to the repository at
            // once.
            SuppressUpdateAnalysisSettings = false;

            // All four children share the simulation model and repository, and each gets its own
            // part of the setup model.
            OperationPointSimulation = new OperationPointViewModel(model.OperationPoint, simulationModel, repository);
            DcSweepSimulation = new DCSweepViewModel(model.DcSweep, simulationModel, repository);
            TransientSimulation = new TransientViewModel(model.Transient, simulationModel, repository);
            AcSweepSimulation = new ACSweepViewModel(model.AcSweep, simulationModel, repository);

            // One shared handler for all four children, so activating any child deactivates the
            // other three.
            OperationPointSimulation.AnalysisActivated += OnAnalysisActivated;
            DcSweepSimulation.AnalysisActivated += OnAnalysisActivated;
            TransientSimulation.AnalysisActivated += OnAnalysisActivated;
            AcSweepSimulation.AnalysisActivated += OnAnalysisActivated;

        }

        public override string StepName { get { return model.StepName; } }
        public override StepStatus StepStatus { get { return model.StepStatus; } }

        #region Analyzes
        public OperationPointViewModel OperationPointSimulation { get; }
        public DCSweepViewModel DcSweepSimulation { get; }
        public TransientViewModel TransientSimulation { get; }
        public ACSweepViewModel AcSweepSimulation { get; }
        #endregion

        #region Globals
        /// <summary>
        /// While true, the three flag setters below only update the model and raise change
        /// notification. RunAnalysisSettings sets it around its batch of assignments.
        /// </summary>
        public bool SuppressUpdateAnalysisSettings { get; set; }
        /// <summary>
        /// Each flag setter writes the model first, then notifies, then rebuilds settings, so
        /// UpdateAnalysisSettings reads the new value from the model.
        /// </summary>
        public bool TempSweep
        {
            get { return model.TempSweep; }
            set
            {
                model.TempSweep = value;
                OnPropertyChanged(nameof(TempSweep));

                if (!SuppressUpdateAnalysisSettings)
                {
                    UpdateAnalysisSettings();
                }                
            }
        }
        public bool Sweep
        {
            get { return model.Sweep; }
            set
            {
                model.Sweep = value;
                OnPropertyChanged(nameof(Sweep));

                if (!SuppressUpdateAnalysisSettings)
                {
                    UpdateAnalysisSettings();
                }
            }
        }
        public bool MonteCarlo
        {
            get { return model.MonteCarlo; }
            set
            {
                model.MonteCarlo = value;
                OnPropertyChanged(nameof(MonteCarlo));

                if (!SuppressUpdateAnalysisSettings)
                {
                    UpdateAnalysisSettings();
                }
            }
        }

        /// <summary>
        /// Built once on first access and cached in the field.
        /// </summary>
        public ICommand RunAnalysisSettingsCommand
        {
            get
            {
                return runAnalysisSettingsCommand ?? (runAnalysisSettingsCommand = new RelayCommand<AdvancedSettingsOpenMode>(RunAnalysisSettings));
            }
        }
        /// <summary>
        /// Builds a settings model from the current setup, opens it in a modal dialog, and only on
        /// a true result copies its three flags back and applies it. Without the suppression, each
        /// of the three setters would apply a settings model rebuilt from the setup model before
        /// the final call applies the dialog's own model.
        /// </summary>
        private void RunAnalysisSettings(AdvancedSettingsOpenMode openMode)
        {
            var advSettingModel = repository.ConstructAnalysisSettingsModel(model);
            advSettingModel.OpenMode = openMode;       
            var advSettingView = new AnalysisSettings(new AnalysisAdvancedSettingsViewModel(advSettingModel, simulationModel, repository));
            // ShowDialog returns a nullable bool, and the comparison with true treats both false
            // and null as "do nothing".
            var dialogResult = advSettingView.ShowDialog();
            if (dialogResult == true)
            {
                SuppressUpdateAnalysisSettings = true;
                TempSweep = advSettingModel.TempSweep;
                Sweep = advSettingModel.Sweep;
                MonteCarlo = advSettingModel.MonteCarlo;
                // Reset before applying, so later UI edits of the flags are forwarded again.
                SuppressUpdateAnalysisSettings = false;

                repository.ApplyAnalysisSettings(advSettingModel);
            }
        }
        #endregion
     
        /// <summary>
        /// A single repository verification check sets whether all four children can run: true
        /// enables every one and false disables every one, whichever was running.
        /// </summary>
        public void UpdateEnabled()
        {
            var isVerificationSuccessful = repository.IsVerificationSuccessful();

            OperationPointSimulation.CanRunAnalysis = isVerificationSuccessful;
            DcSweepSimulation.CanRunAnalysis = isVerificationSuccessful;
            TransientSimulation.CanRunAnalysis = isVerificationSuccessful;
            AcSweepSimulation. CanRunAnalysis = isVerificationSuccessful;
        }

        /// <summary>
        /// Turns CanRunAnalysis off for every child except the one matching resultType. The
        /// matching child's flag is left as it was, not set to true.
        /// </summary>
        private void DisableAllOtherAnalyzes(SimulationResultType resultType)
        {
            if (resultType != SimulationResultType.OperationPoint)
            {
                OperationPointSimulation.CanRunAnalysis = false;
            }
            if (resultType != SimulationResultType.DCSweep)
            {
                DcSweepSimulation.CanRunAnalysis = false;
            }
            if (resultType != SimulationResultType.Transient)
            {
                TransientSimulation.CanRunAnalysis = false;
            }
            if (resultType != SimulationResultType.ACSweep)
            {
                AcSweepSimulation.CanRunAnalysis = false;
            }
        }

        /// <summary>
        /// Called with the kind of analysis now running; enum values not listed fall to default and
        /// change nothing. None clears the running mark on all four and re-evaluates whether they
        /// can run. Each specific kind marks only its own child as running and blocks the others,
        /// without clearing IsAnalysis on them.
        /// </summary>
        public void UpdateCurrentAnalysis(SimulationResultType resultType)
        {
            switch (resultType)
            {
                default:
                    return;
                case SimulationResultType.None:
                    OperationPointSimulation.IsAnalysis = false;
                    DcSweepSimulation.IsAnalysis = false;
                    TransientSimulation.IsAnalysis = false;
                    AcSweepSimulation.IsAnalysis = false;
                    UpdateEnabled();
                    break;
                case SimulationResultType.OperationPoint:
                    OperationPointSimulation.IsAnalysis = true;

                    DisableAllOtherAnalyzes(resultType);
                    break;
                case SimulationResultType.DCSweep:
                    DcSweepSimulation.IsAnalysis = true;

                    DisableAllOtherAnalyzes(resultType);
                    break;
                case SimulationResultType.Transient:
                    TransientSimulation.IsAnalysis = true;

                    DisableAllOtherAnalyzes(resultType);
                    break;
                case SimulationResultType.ACSweep:
                    AcSweepSimulation.IsAnalysis = true;

                    DisableAllOtherAnalyzes(resultType);
                    break;
            }
        }

        /// <summary>
        /// Compares each child by reference against the activated one and deactivates the rest, so
        /// at most one child stays active through this path.
        /// </summary>
        private void OnAnalysisActivated(object sender, AnalysisChildViewModel viewModel)
        {
            DeactivateAnalysisIfNeeded(OperationPointSimulation, viewModel);
            DeactivateAnalysisIfNeeded(DcSweepSimulation, viewModel);
            DeactivateAnalysisIfNeeded(TransientSimulation, viewModel);
            DeactivateAnalysisIfNeeded(AcSweepSimulation, viewModel);
        }

        private void DeactivateAnalysisIfNeeded(AnalysisChildViewModel viewModel, AnalysisChildViewModel activeViewModel)
        {
            if (!ReferenceEquals(viewModel, activeViewModel))
            {
                viewModel.IsActive = false;
            }
        }

        /// <summary>
        /// Функция нужна при запуске анализа, когда значения комбобоксов TempSweep, Sweep, MonteCarlo подменяются
        /// </summary>
        private void UpdateAnalysisSettings()
        {
            // Rebuilds the settings model from the setup model's current values and applies it at
            // once, without showing any dialog.
            var advSettingModel = repository.ConstructAnalysisSettingsModel(model);
            repository.ApplyAnalysisSettings(advSettingModel);
        }        
    }
}
