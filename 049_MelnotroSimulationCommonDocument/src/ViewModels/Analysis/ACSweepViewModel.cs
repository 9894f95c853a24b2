/*
 * View models that expose sweep parameter and AC sweep settings to WPF bindings, with every
 * property setter writing straight to the wrapped model and then raising a change notification, so
 * the model always holds the edited value. ACSweepViewModel fills its observable lists from the
 * model once, in the constructor, with change events suppressed. Output expressions are added and
 * removed through the repository first, and the bound collection changes only when the repository
 * returns a new expression or reports a removal. Running the sweep stops any current analysis in
 * the repository before starting the AC sweep. Changing Type also recomputes PointsCaption, the
 * one value held here rather than on the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Properties;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    /// <summary>
    /// Base view model over a SweepParameterBase. From, To and Step are passed through as raw
    /// strings with no parsing or range check, so validation, if any, happens outside these
    /// setters.
    /// </summary>
    public class SweepParameterViewModelBase : NotifyPropertyChangedBase
    {
        #region Fields

        /// <summary>
        /// Protected so derived view models can reach the same model instance that these properties
        /// edit.
        /// </summary>
        protected readonly SweepParameterBase Model;

        #endregion

        #region Constructor

        public SweepParameterViewModelBase(SweepParameterBase model, List<string> availableParameters)
        {
            Model = model;
            // The available parameter names are read only here, at construction. To reflect a new
            // list, UpdateParametricSweepList in the advanced settings view model throws away the
            // existing view models and builds new ones.
            AvailableParameters = new ObservableCollectionEx<string>(availableParameters);
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return Model.Name; }
            set
            {
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool Enabled
        {
            get { return Model.Enabled; }
            set
            {
                Model.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }


        public string From
        {
            get { return Model.From; }
            set
            {
                Model.From = value;
                OnPropertyChanged(nameof(From));
            }
        }


        public string To
        {
            get { return Model.To; }
            set
            {
                Model.To = value;
                OnPropertyChanged(nameof(To));
            }
        }


        public string Step
        {
            get { return Model.Step; }
            set
            {
                Model.Step = value;
                OnPropertyChanged(nameof(Step));
            }
        }
        public ObservableCollectionEx<string> AvailableParameters { get; }

        #endregion
    }



    /// <summary>
    /// Wraps one OutputExpression so its Enabled flag and Name can be bound and edited in place.
    /// </summary>
    public class ACSweepOutputExpressionViewModel : NotifyPropertyChangedBase
    {
        #region Fields

        private readonly OutputExpression model;

        #endregion

        #region Constructor

        public ACSweepOutputExpressionViewModel(OutputExpression model)
        {
            this.model = model;
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get { return model.Enabled; }
            set
            {
                model.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }


        public string Name
        {
            get { return model.Name; }
            set
            {
                model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Returns the wrapped instance itself, which RemoveOutputExpression passes to the
        /// repository to say which model entry to drop.
        /// </summary>
        public OutputExpression Source
        {
            get { return model; }
        }

        #endregion      
    }



    /// <summary>
    /// Editor for one AC sweep analysis: frequency range, point count, sweep type, noise analysis
    /// settings and the list of output expressions, all stored on the ACSweep model.
    /// </summary>
    public class ACSweepViewModel : AnalysisChildViewModel
    {
        #region Fields

        private readonly ACSweep model;
        private readonly IRepository repository;
        private readonly SimulationModel simulationModel;

        private ICommand selectOutputExpressionCommand;
        private ICommand addOutputExpressionCommand;
        private ICommand removeOutputExpressionCommand;

        /// <summary>
        /// Label text for the Points field. It is not stored on the model, so the constructor and
        /// the Type setter must keep it in step with model.Type.
        /// </summary>
        private string pointsCaption;

        #endregion

        #region Constructors

        public ACSweepViewModel(ACSweep model, SimulationModel simulationModel, IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;

            OutputExpressions = new ObservableCollectionEx<ACSweepOutputExpressionViewModel>();
            // Each model expression gets its own wrapper, and the view model collection holds them
            // in the model's order.
            OutputExpressions.AddRangeSuppressChangeEvents(model.OutputExpressions.Select(x => new ACSweepOutputExpressionViewModel(x)));

            Sources = new ObservableCollectionEx<string>();
            // Sources and Nodes are filled from model.NoiseSources and model.Nodes here and are
            // not refreshed anywhere else in this class. The chosen names are stored separately
            // through CurrentNoiseSource, CurrentOutputNode and CurrentRefNode.
            Sources.AddRangeSuppressChangeEvents(model.NoiseSources);

            Nodes = new ObservableCollectionEx<string>();
            Nodes.AddRangeSuppressChangeEvents(model.Nodes);

            AnalysisTypes = new ObservableCollectionEx<KeyValuePair<string, ACSweepType>>();
            using (AnalysisTypes.DeclareSuppressChangeEventsBlock())
            {
                // Pairs each ACSweepType value with its display string. The bound Type property
                // holds only the enum value.
                foreach (ACSweepType acSweepType in EnumHelper<ACSweepType>.GetValues(ACSweepType.Linear))
                {
                    AnalysisTypes.Add(new KeyValuePair<string, ACSweepType>(EnumHelper.GetDisplayValue(acSweepType), acSweepType));
                }
            }

            // The Type setter does not run during construction, so the caption is set here from
            // the model's initial type.
            PointsCaption = GetPointsCaption(Type);
        }

        #endregion

        #region Properties

        #region Sources

        public ObservableCollectionEx<string> Sources { get; }     

        #endregion


        #region Nodes

        public ObservableCollectionEx<string> Nodes { get; }


        #endregion


        #region Start


        public string StartFrequency
        {
            get { return model.StartFrequency; }
            set
            {
                model.StartFrequency = value;
                OnPropertyChanged(nameof(StartFrequency));
            }
        }


        #endregion


        #region End


        public string EndFrequency
        {
            get { return model.EndFrequency; }
            set
            {
                model.EndFrequency = value;
                OnPropertyChanged(nameof(EndFrequency));
            }
        }


        #endregion


        #region Points


        /// <summary>
        /// Written to the model as given; no lower bound is checked here.
        /// </summary>
        public int Points
        {
            get { return model.Points; }
            set
            {
                model.Points = value;
                OnPropertyChanged(nameof(Points));
            }
        }


        #endregion


        #region PointsCaption

        public string PointsCaption
        {
            get { return pointsCaption; }
            set
            {
                pointsCaption = value;
                OnPropertyChanged(nameof(PointsCaption));
            }
        }


        #endregion


        #region Type


        /// <summary>
        /// The caption is updated before Type raises its notification. For example, setting Decade
        /// makes the caption the Dec resource string and Octave the Oct one, while any other value
        /// falls back to the plain Points caption.
        /// </summary>
        public ACSweepType Type
        {
            get { return model.Type; }
            set
            {
                model.Type = value;
                PointsCaption = GetPointsCaption(value);
                OnPropertyChanged(nameof(Type));
            }
        }


        #endregion


        #region NoiseAnalysis


        public bool NoiseAnalysis
        {
            get { return model.NoiseAnalysis; }
            set
            {
                model.NoiseAnalysis = value;
                OnPropertyChanged(nameof(NoiseAnalysis));
            }
        }


        #endregion


        #region CurrentNoiseSource

        public string CurrentNoiseSource
        {
            get { return model.NoiseSource; }
            // The value is not checked against Sources; any string is stored on model.NoiseSource.
            set { model.NoiseSource = value;
                OnPropertyChanged(nameof(CurrentNoiseSource));
            }
        }


        #endregion


        #region CurrentOutputNode

        public string CurrentOutputNode
        {
            get { return model.OutputNode; }
            set
            {
                model.OutputNode = value;
                OnPropertyChanged(nameof(CurrentOutputNode));
            }
        }


        #endregion


        #region CurrentRefNode


        public string CurrentRefNode
        {
            get { return model.RefNode; }
            set
            {
                model.RefNode = value;
                OnPropertyChanged(nameof(CurrentRefNode));
            }
        }


        #endregion


        #region NoisePointsPerSummary


        public int NoisePointsPerSummary
        {
            get { return model.NoisePointsPerSummary; }
            set
            {
                model.NoisePointsPerSummary = value;
                OnPropertyChanged(nameof(NoisePointsPerSummary));
            }
        }


        #endregion


        #region AnalysisType

        public ObservableCollectionEx<KeyValuePair<string, ACSweepType>> AnalysisTypes { get; }


        #endregion


        #region Expressions

        public ObservableCollectionEx<ACSweepOutputExpressionViewModel> OutputExpressions { get; }

        #endregion


        #endregion


        #region Commands

        #region Add


        /// <summary>
        /// The command is created on first access and then cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand AddOutputExpressionCommand =>
            addOutputExpressionCommand ?? (addOutputExpressionCommand = new SimpleCommand(AddOutputExpression));

        private void AddOutputExpression()
        {
            // The repository creates the new expression and attaches it to the model. This view
            // model only wraps the returned object and appends it to the end of the bound list.
            var viewModel = new ACSweepOutputExpressionViewModel(repository.AddACSweepOutputExpression(model));
            OutputExpressions.Add(viewModel);
        }


        #endregion


        #region Select


        public ICommand SelectOutputExpressionCommand
            => selectOutputExpressionCommand ?? (selectOutputExpressionCommand = new RelayCommand<ACSweepOutputExpressionViewModel>(SelectOutputExpression));

        /// <summary>
        /// Opens the output expression dialog, seeded with the expression's current name and the
        /// waves of the current data source. A null or empty result leaves the existing name
        /// unchanged.
        /// </summary>
        private void SelectOutputExpression(ACSweepOutputExpressionViewModel viewModel)
        {
            var waves = repository.GetSimulationWavesList(simulationModel.CurrentDataSource);

            string expression = viewModel.Name;

            expression = ExternalDllsHelper.ShowOutputExpressionDialog(expression, waves, SimulationResultType.ACSweep);
            if (!string.IsNullOrEmpty(expression))
            {
                viewModel.Name = expression;
            }
        }

        #endregion


        #region Remove


        public ICommand RemoveOutputExpressionCommand
            => removeOutputExpressionCommand ?? (removeOutputExpressionCommand = new RelayCommand<ACSweepOutputExpressionViewModel>(RemoveOutputExpression));

        private void RemoveOutputExpression(ACSweepOutputExpressionViewModel viewModel)
        {
            // The bound collection is changed only when the repository reports success, which
            // keeps it matched with model.OutputExpressions.
            if (repository.RemoveACSweepOutputExpression(model, viewModel.Source))
            {
                OutputExpressions.Remove(viewModel);
            }
        }

        #endregion 


        #region RunAnalysis


        /// <summary>
        /// Called by the base RunAnalysisImpl while IsAnalysis is true. Any analysis already
        /// running is stopped before the AC sweep is started with this model and the simulation
        /// model.
        /// </summary>
        protected override void RunAnalysis()
        {
            repository.StopCurrentAnalysis();
            repository.RunACSweepAnalysis(model, simulationModel);
        }

        #endregion
        
        #endregion

        
        #region Helpers


        /// <summary>
        /// Maps the sweep type to the caption for the point count. Decade and Octave have their own
        /// strings, and every other type uses the generic one.
        /// </summary>
        string GetPointsCaption(ACSweepType sweepType)
        {
            switch (sweepType)
            {
                case ACSweepType.Decade:
                    return Resources.AnalysisStep_Section_ACSweep_Parameter_Points_Dec;
                case ACSweepType.Octave:
                    return Resources.AnalysisStep_Section_ACSweep_Parameter_Points_Oct;
                default:
                    return Resources.AnalysisStep_Section_ACSweep_Parameter_Points;
            }
        }

        /// <summary>
        /// The repository is told to stop first, and the base call then clears IsAnalysis.
        /// </summary>
        protected override void StopAnalysis()
        {
            repository.StopCurrentAnalysis();
            base.StopAnalysis();
        }

        #endregion
    }
}
