/*
 * View model for advanced simulation settings: temperature sweep, parametric sweep, Monte Carlo
 * options, global parameters, SPICE options, and which tab opens first. Scalar properties write
 * directly to AdvancedSettingsModel and raise a notification. Each collection is built from the
 * model in the constructor with change events suppressed. Parameters and global parameters are
 * added and removed through the repository, and the bound collections change only after the
 * repository returns a new item or reports success. Global parameter edits pass the same index to
 * the repository and to the collection, so the code relies on the two lists keeping matching
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    /// <summary>
    /// Exposes an AdvancedSettingsModel for binding, including the commands that change its
    /// parameter and global parameter lists.
    /// </summary>
    public class AnalysisAdvancedSettingsViewModel : NotifyPropertyChangedBase
    {

        #region Fields

        private readonly SimulationModel simulationModel;

        private readonly AdvancedSettingsModel model;
        private readonly IRepository repository;

        private ICommand addParameterCommand;

        private ICommand removeParameterCommand;

        private ICommand addGlobalParameterCommand;

        private ICommand removeGlobalParameterCommand;

        /// <summary>
        /// The selected global parameter decides where a new one is inserted and which one is
        /// removed.
        /// </summary>
        private GlobalParameterViewModel selectedGlobalParameter;

        #endregion Fields


        #region Constructors

        public AnalysisAdvancedSettingsViewModel(AdvancedSettingsModel model, SimulationModel simulationModel,
            IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;

            Parameters = new ObservableCollectionEx<SweepParameterViewModel>();
            // Each sweep parameter view model receives the model's AvailableParameters list as its
            // choices.
            Parameters.AddRangeSuppressChangeEvents(model.Parameters.Select(
                    x => new SweepParameterViewModel(x, model.AvailableParameters)));

            DistributionTypes = new ObservableCollectionEx<KeyValuePair<string, MonteCarloDistributionType>>();
            using (DistributionTypes.DeclareSuppressChangeEventsBlock())
            {
                // Pairs each distribution value with its display string. Distribution holds only
                // the enum value.
                foreach (MonteCarloDistributionType type in EnumHelper<MonteCarloDistributionType>.GetValues(MonteCarloDistributionType.Gauss))
                {
                    DistributionTypes.Add(new KeyValuePair<string, MonteCarloDistributionType>(EnumHelper.GetDisplayValue(type), type));
                }
            }

            Tolerances = new ObservableCollectionEx<MonteCarloToleranceViewModel>();
            Tolerances.AddRangeSuppressChangeEvents(model.Tolerances.Select(x => new MonteCarloToleranceViewModel(x)));

            IntegrationMethods = new ObservableCollectionEx<KeyValuePair<string, IntegrationMethodType>>();
            using (IntegrationMethods.DeclareSuppressChangeEventsBlock())
            {
                // Pairs each integration method with its display string, in the same way as the
                // distribution list.
                foreach (IntegrationMethodType methodType in EnumHelper<IntegrationMethodType>.GetValues(IntegrationMethodType.Trapezoidal))
                {
                    IntegrationMethods.Add(new KeyValuePair<string, IntegrationMethodType>(EnumHelper.GetDisplayValue(methodType), methodType));
                }
            }

            GlobalParameters = new ObservableCollectionEx<GlobalParameterViewModel>();
            GlobalParameters.AddRangeSuppressChangeEvents(model.GlobalParameters.Select(x => new GlobalParameterViewModel(x)));

            SpiceOptions = new ObservableCollectionEx<SpiceOptionViewModel>();
            SpiceOptions.AddRangeSuppressChangeEvents(
                model.SpiceOptions.Select(x => new SpiceOptionViewModel(x)));

        }


        #endregion Constructors


        #region General


        #region Temperature

        /// <summary>
        /// Bound to the model's TempSweep flag. The temperature strings below are stored unparsed.
        /// </summary>
        public bool Temperature
        {
            get { return model.TempSweep; }
            set
            {
                model.TempSweep = value;
                OnPropertyChanged(nameof(Temperature));
            }
        }


        #endregion Temperature


        #region Start Temperature

        public string StartTemperature
        {
            get { return model.StartTemperature; }
            set
            {
                model.StartTemperature = value;
                OnPropertyChanged(nameof(StartTemperature));
            }
        }


        #endregion Start Temperature


        #region Stop Temperature

        public string StopTemperature
        {
            get { return model.StopTemperature; }
            set
            {
                model.StopTemperature = value;
                OnPropertyChanged(nameof(StopTemperature));
            }
        }


        #endregion Stop Temperature


        #region Step Temperature

        public string StepTemperature
        {
            get { return model.StepTemperature; }
            set
            {
                model.StepTemperature = value;
                OnPropertyChanged(nameof(StepTemperature));
            }
        }


        #endregion Step Temperature


        #region Sweep

        public bool Sweep
        {
            get { return model.Sweep; }
            set
            {
                model.Sweep = value;
                OnPropertyChanged(nameof(Sweep));
            }
        }


        #endregion Sweep


        #region Parameters

        public ObservableCollectionEx<SweepParameterViewModel> Parameters { get; }


        #region Commands

        #region Add parameter

        public ICommand AddParameterCommand =>
            addParameterCommand
            ?? (addParameterCommand = new SimpleCommand(AddParameter));

        /// <summary>
        /// The repository creates the new sweep parameter on the model, and its view model is
        /// appended at the end of Parameters.
        /// </summary>
        private void AddParameter()
        {
            var viewModel = new SweepParameterViewModel(repository.AddSweepParameter(model), model.AvailableParameters);

            Parameters.Add(viewModel);
        }

        #endregion Add parameter


        #region Remove parameter

        /// <summary>
        /// Created on first access. The command is enabled only when CanRemoveParameter allows it.
        /// </summary>
        public ICommand RemoveParameterCommand
            => removeParameterCommand
               ?? (removeParameterCommand =
                   new RelayCommand<SweepParameterViewModel>(RemoveParameter, CanRemoveParameter));

        private void RemoveParameter(SweepParameterViewModel viewModel)
        {
            // Removes the parameter's model through Source, and drops the view model only if the
            // repository confirms the removal.
            if (repository.RemoveSweepParameter(model, viewModel.Source))
            {
                Parameters.Remove(viewModel);
            }
        }

        /// <summary>
        /// Needs a non-null argument and at least two parameters, so the last remaining parameter
        /// can't be removed this way. For example, with Count 1 this returns false.
        /// </summary>
        private bool CanRemoveParameter(SweepParameterViewModel viewModel)
        {
            return viewModel != null && Parameters.Count > 1;
        }

        #endregion Remove parameter

        #endregion Commands

        #endregion Parameters


        #endregion General


        #region Global Parameters


        #region Monte Carlo

        public bool MonteCarlo
        {
            get { return model.MonteCarlo; }
            set
            {
                model.MonteCarlo = value;
                OnPropertyChanged(nameof(MonteCarlo));
            }
        }


        #endregion Monte Carlo


        #region Number Of Runs

        /// <summary>
        /// Written to the model as given; no range check is done here.
        /// </summary>
        public int NumberOfRuns
        {
            get { return model.NumberOfRuns; }
            set
            {
                model.NumberOfRuns = value;
                OnPropertyChanged(nameof(NumberOfRuns));
            }
        }


        #endregion Number Of Runs


        #region Tolerances

        public ObservableCollectionEx<MonteCarloToleranceViewModel> Tolerances { get; }


        #endregion Tolerances


        #region Distribution


        public ObservableCollectionEx<KeyValuePair<string, MonteCarloDistributionType>> DistributionTypes { get; }

        public MonteCarloDistributionType Distribution
        {
            get { return model.Distribution; }
            set
            {
                model.Distribution = value;
                OnPropertyChanged(nameof(Distribution));
            }
        }


        #endregion Distribution


        #region Seed

        public int Seed
        {
            get { return model.Seed; }
            set
            {
                model.Seed = value;
                OnPropertyChanged(nameof(Seed));
            }
        }


        #endregion Seed


        #region Global Parameters

        /// <summary>
        /// Changed through Set so bindings are notified. Both global parameter commands read it to
        /// choose their position.
        /// </summary>
        public GlobalParameterViewModel SelectedGlobalParameter
        {
            get { return selectedGlobalParameter; }
            set { Set(ref selectedGlobalParameter, value); }
        }

        public ObservableCollectionEx<GlobalParameterViewModel> GlobalParameters { get; }


        #region Commands

        public ICommand AddGlobalParameterCommand
            => addGlobalParameterCommand ?? (addGlobalParameterCommand = new SimpleCommand(AddGlobalParameter));

        /// <summary>
        /// Inserts a new global parameter just after the selected one, or at the end when nothing
        /// is selected. For example, with 3 items and index 1 selected, the new item goes in at
        /// index 2. With no selection and 3 items, -1 becomes 2 and then 3, which appends. With an
        /// empty list, -1 becomes -1 and then 0.
        /// </summary>
        private void AddGlobalParameter()
        {
            // IndexOf returns -1 both when SelectedGlobalParameter is null and when it is not in
            // the list.
            var index = GlobalParameters.IndexOf(SelectedGlobalParameter);
            if (index == -1)
            {
                index = GlobalParameters.Count - 1;
            }

            index++;

            // The repository receives the same insert position that the bound collection uses
            // below.
            var parameter = repository.AddGlobalParameter(model, index);

            // A null result means nothing was added, so the collection and the selection are left
            // unchanged.
            if (parameter == null)
            {
                return;
            }

            var viewModel = new GlobalParameterViewModel(parameter);

            GlobalParameters.Insert(index, viewModel);
            // The new parameter becomes the selection, so a further add inserts after it.
            SelectedGlobalParameter = GlobalParameters[index];
        }

        public ICommand RemoveGlobalParameterCommand
            => removeGlobalParameterCommand 
               ?? (removeGlobalParameterCommand = new SimpleCommand(RemoveGlobalParameter, CanRemoveGlobalParameter));

        /// <summary>
        /// Removes the selected global parameter, or the last one when nothing is selected, and
        /// then selects a neighbour. For example, with 3 items and index 2 removed, index becomes
        /// 1, the new last item. Removing index 0 selects the item that moved into position 0.
        /// Removing the only item leaves index -1, so the selection becomes null.
        /// </summary>
        private void RemoveGlobalParameter()
        {
            var index = GlobalParameters.IndexOf(SelectedGlobalParameter);
            if (index == -1)
            {
                index = GlobalParameters.Count - 1;
            }

            if (repository.RemoveGlobalParameter(model, index))
            {
                GlobalParameters.Remove(GlobalParameters[index]);

                // When the removed item was last, the index now points one past the end, so it
                // steps back to the new last item.
                if (index == GlobalParameters.Count)
                {
                    index--;
                }

                SelectedGlobalParameter = 0 <= index && index < GlobalParameters.Count ? GlobalParameters[index] : null;
            }
        }

        /// <summary>
        /// The command is disabled on an empty list, so there is always an item for the removal to
        /// target.
        /// </summary>
        private bool CanRemoveGlobalParameter()
        {
            return GlobalParameters.Count > 0;
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Asks the repository to update the model's parametric sweep data, then rebuilds every
        /// sweep parameter view model from model.Parameters and model.AvailableParameters. Any
        /// references to the old view model instances are stale after this call.
        /// </summary>
        public void UpdateParametricSweepList()
        {
            repository.UpdateParametricSweepList(model);

            // Clearing and refilling happen inside one suppression block instead of raising
            // notifications item by item.
            using (Parameters.DeclareSuppressChangeEventsBlock())
            {
                Parameters.Clear();
                Parameters.AddRange(model.Parameters.Select(x => new SweepParameterViewModel(x, model.AvailableParameters)));
            }
        }

        #endregion

        #endregion Global Parameters


        #endregion Global Parameters


        #region SPICE


        #region Options

        public ObservableCollectionEx<SpiceOptionViewModel> SpiceOptions { get; }


        #endregion Options


        #region Integration Methods

        /// <summary>
        /// The display string and enum pairs for these are built in the constructor.
        /// </summary>
        public ObservableCollectionEx<KeyValuePair<string, IntegrationMethodType>> IntegrationMethods { get; }

        public IntegrationMethodType IntegrationMethod
        {
            get { return model.IntegrationMethod; }
            set
            {
                model.IntegrationMethod = value;
                OnPropertyChanged(nameof(IntegrationMethod));
            }
        }


        #endregion Integration Methods


        #region SPICE Ref Net Name

        public string SpiceRefNetName
        {
            get { return model.SpiceRefNetName; }
            set
            {
                model.SpiceRefNetName = value;
                OnPropertyChanged(nameof(SpiceRefNetName));
            }
        }


        #endregion SPICE Ref Net Name


        #region Digital Supply Vcc

        public string DigitalSupplyVCC
        {
            get { return model.DigitalSupplyVCC; }
            set
            {
                model.DigitalSupplyVCC = value;
                OnPropertyChanged(nameof(DigitalSupplyVCC));
            }
        }


        #endregion Digital Supply Vcc


        #region Digital Supply Vdd

        public string DigitalSupplyVDD
        {
            get { return model.DigitalSupplyVDD; }
            set
            {
                model.DigitalSupplyVDD = value;
                OnPropertyChanged(nameof(DigitalSupplyVDD));
            }
        }


        #endregion Digital Supply Vdd


        #endregion SPICE


        #region Open tab modes


        /// <summary>
        /// These three flags are computed from model.OpenMode on each read and raise no change
        /// notification. At most one of them is true.
        /// </summary>
        public bool OpenGeneralTab => model.OpenMode == AdvancedSettingsOpenMode.General;

        public bool OpenGlobalParametersTab => model.OpenMode == AdvancedSettingsOpenMode.GlobalParameters;

        public bool OpenAdvancedTab => model.OpenMode == AdvancedSettingsOpenMode.Advanced;


        #endregion Open tab modes
    }
}
