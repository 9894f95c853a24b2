/*
 * Edits a DC sweep setup. Two observable lists mirror the model's output expressions and sweep
 * parameters. Each add or remove goes through the repository first, and the list is updated only
 * from what the repository returns. Selecting an expression opens an external dialog fed with the
 * wave names of the current data source, and only a non-empty result is written back. Running
 * stops whatever analysis is current before the DC sweep starts.
 */
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class DCSweepViewModel : AnalysisChildViewModel
    {
        #region Fields
        private readonly DCSweep model;
        private readonly IRepository repository;
        private readonly SimulationModel simulationModel;
        private ICommand selectOutputExpressionCommand;
        private ICommand addOutputExpressionCommand;
        private ICommand removeOutputExpressionCommand;
        private ICommand addParameterCommand;
        private ICommand removeParameterCommand;
        #endregion

        public DCSweepViewModel(DCSweep model, SimulationModel simulationModel, IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;

            OutputExpressions = new ObservableCollectionEx<DCSweepOutputExpressionViewModel>();
            // Filled once, with change events suppressed, so bound views see one initial state
            // rather than one event per item.
            OutputExpressions.AddRangeSuppressChangeEvents(model.OutputExpressions.Select(x => { return new DCSweepOutputExpressionViewModel(x); }));

            Parameters = new ObservableCollectionEx<DCSweepParameterViewModel>();
            // Each parameter view model is given the model's AvailableParameters list as its
            // choices.
            Parameters.AddRangeSuppressChangeEvents(model.Parameters.Select(x => { return new DCSweepParameterViewModel(x, model.AvailableParameters); }));
        }

        #region Output Expressions

        public ObservableCollectionEx<DCSweepOutputExpressionViewModel> OutputExpressions { get; }

        public ICommand AddOutputExpressionCommand
        {
            get
            {
                return addOutputExpressionCommand ?? (addOutputExpressionCommand = new SimpleCommand(AddOutputExpression));
            }
        }

        /// <summary>
        /// The repository creates the expression for the model and returns it; only that returned
        /// object is wrapped and appended to the list.
        /// </summary>
        private void AddOutputExpression()
        {
            var viewModel = new DCSweepOutputExpressionViewModel(repository.AddDCSweepOutputExpression(model));
            OutputExpressions.Add(viewModel);
        }

        public ICommand SelectOutputExpressionCommand
        {
            get
            {
                return selectOutputExpressionCommand ?? (selectOutputExpressionCommand = new RelayCommand<DCSweepOutputExpressionViewModel>(SelectOutputExpression));
            }
        }

        /// <summary>
        /// A null or empty dialog result leaves the name unchanged. Any other text replaces it,
        /// which also updates the model through the Name setter.
        /// </summary>
        private void SelectOutputExpression(DCSweepOutputExpressionViewModel viewModel)
        {
            var waves = repository.GetSimulationWavesList(simulationModel.CurrentDataSource);
            var exp = ExternalDllsHelper.ShowOutputExpressionDialog(viewModel.Name, waves, SimulationResultType.DCSweep);
            if (!string.IsNullOrEmpty(exp))
            {
                viewModel.Name = exp;
            }
        }

        public ICommand RemoveOutputExpressionCommand
        {
            get
            {
                return removeOutputExpressionCommand ?? (removeOutputExpressionCommand = new RelayCommand<DCSweepOutputExpressionViewModel>(RemoveOutputExpression));
            }
        }

        /// <summary>
        /// The list entry is removed only when the repository reports success, which keeps the list
        /// and the model in step.
        /// </summary>
        private void RemoveOutputExpression(DCSweepOutputExpressionViewModel viewModel)
        {
            var result = repository.RemoveDCSweepOutputExpression(model, viewModel.Source);
            if (result)
            {
                OutputExpressions.Remove(viewModel);
            }
        }
        #endregion

        #region Parameters
        public ObservableCollectionEx<DCSweepParameterViewModel> Parameters { get; }

        public ICommand AddParameterCommand
        {
            get
            {
                return addParameterCommand ?? (addParameterCommand = new SimpleCommand(AddParameter));
            }
        }

        private void AddParameter()
        {
            var viewModel = new DCSweepParameterViewModel(repository.AddDCSweepParameter(model), model.AvailableParameters);
            Parameters.Add(viewModel);
        }

        public ICommand RemoveParameterCommand
        {
            get
            {
                // CanRemoveParameter guards removal so at least one parameter remains. With two
                // parameters one removal is allowed, leaving one, after which CanRemoveParameter
                // returns false.
                return removeParameterCommand ?? (removeParameterCommand = new RelayCommand<DCSweepParameterViewModel>(RemoveParameter, CanRemoveParameter));
            }
        }

        private void RemoveParameter(DCSweepParameterViewModel viewModel)
        {
            var result = repository.RemoveDCSweepParameter(model, viewModel.Source);
            if (result)
            {
                Parameters.Remove(viewModel);
            }
        }

        private bool CanRemoveParameter(DCSweepParameterViewModel viewModel)
        {
            return viewModel != null && Parameters.Count > 1;
        }
        #endregion

        /// <summary>
        /// Stops any running analysis before the DC sweep starts.
        /// </summary>
        protected override void RunAnalysis()
        {
            repository.StopCurrentAnalysis();
            repository.RunDCSweepAnalysis(model, simulationModel);
        }

        protected override void StopAnalysis()
        {
            // Остановка виуального отображения происходит в первую очередь
            repository.StopCurrentAnalysis();
            base.StopAnalysis();
        }
    }
}
