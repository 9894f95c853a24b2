/*
 * Exposes one transient analysis settings object to the UI. Every property setter writes straight
 * into the wrapped model and raises a change notification. The output expression list is mirrored
 * by view models built once in the constructor, and the add and remove commands keep the
 * repository-side list and this collection in step. Selecting an expression reads the simulation's
 * current data source at that moment to offer its waves for renaming. Running an analysis first
 * stops any analysis in progress.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class TransientViewModel : AnalysisChildViewModel
    {
        private readonly Transient model;
        private readonly IRepository repository;
        private readonly SimulationModel simulationModel;
        public TransientViewModel(Transient model, SimulationModel simulationModel, IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;
            OutputExpressions = new ObservableCollectionEx<TransientOutputExpressionViewModel>();
            // Builds one view model per existing expression, in the model's order, so the
            // collection starts aligned with the model's list.
            OutputExpressions.AddRangeSuppressChangeEvents(model.OutputExpressions.Select(x =>
            {
                return new TransientOutputExpressionViewModel(x);
            }));
        }
        /// <summary>
        /// Times and step are held as strings, so entered text reaches the model unparsed. The
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string StartTime
        {
            get => model.StartTime;
            set
            {
                model.StartTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public string StopTime
        {
            get => model.StopTime;
            set
            {
                model.StopTime = value;
                OnPropertyChanged(nameof(StopTime));
            }
        }

        public string Step
        {
            get => model.Step;
            set
            {
                model.Step = value;
                OnPropertyChanged(nameof(Step));
            }
        }

        public bool UIC
        {
            get => model.UIC;
            set
            {
                model.UIC = value;
                OnPropertyChanged(nameof(UIC));
            }
        }

        public bool Furier
        {
            get => model.Furier;
            set
            {
                model.Furier = value;
                OnPropertyChanged(nameof(Furier));
            }
        }

        public string FundamentalFrequency
        {
            get => model.FundamentalFrequency;
            set
            {
                model.FundamentalFrequency = value;
                OnPropertyChanged(nameof(FundamentalFrequency));
            }
        }

        public int NumberOfHarmonics
        {
            get => model.NumberOfHarmonics;
            set
            {
                model.NumberOfHarmonics = value;
                OnPropertyChanged(nameof(NumberOfHarmonics));
            }
        }

        public ObservableCollectionEx<TransientOutputExpressionViewModel> OutputExpressions { get; }

        private ICommand addOutputExpressionCommand;
        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand AddOutputExpressionCommand => addOutputExpressionCommand ?? (addOutputExpressionCommand = new SimpleCommand(AddOutputExpression));

        private void AddOutputExpression()
        {
            // The repository creates the expression against the model first. The new view model
            // wraps the returned object, so UI order follows the order of additions.
            var outputExpression = repository.AddTransientOutputExpression(model);
            OutputExpressions.Add(new TransientOutputExpressionViewModel(outputExpression));
        }

        private ICommand selectOutputExpressionCommand;
        public ICommand SelectOutputExpressionCommand => selectOutputExpressionCommand ?? (selectOutputExpressionCommand = new RelayCommand<TransientOutputExpressionViewModel>(SelectOutputExpression));

        private void SelectOutputExpression(TransientOutputExpressionViewModel viewModel)
        {
            // Waves are fetched on every selection from whatever data source is current, so
            // changing CurrentDataSource changes what the dialog offers.
            var waves = repository.GetSimulationWavesList(simulationModel.CurrentDataSource);

            var newObjectName = ExternalDllsHelper.ShowOutputExpressionDialog(viewModel.Name, waves, SimulationResultType.Transient);
            // A null or empty return leaves the existing name untouched.
            if (!string.IsNullOrEmpty(newObjectName))
                viewModel.Name = newObjectName;
        }

        private ICommand removeOutputExpressionCommand;
        public ICommand RemoveOutputExpressionCommand => removeOutputExpressionCommand ?? (removeOutputExpressionCommand = new RelayCommand<TransientOutputExpressionViewModel>(RemoveOutputExpression));

        private void RemoveOutputExpression(TransientOutputExpressionViewModel viewModel)
        {
            // The view model is dropped only when the repository reports success. A failed removal
            // therefore keeps the UI collection matching the model's list.
            var result = repository.RemoveTransientOutputExpression(model, viewModel.Source);
            if (result)
                OutputExpressions.Remove(viewModel);
        }

        protected override void RunAnalysis()
        {
            // Any analysis already running is stopped before the transient run starts with this
            // model and the whole simulation model.
            repository.StopCurrentAnalysis();
            repository.RunTransientAnalysis(model, simulationModel);
        }

        protected override void StopAnalysis()
        {
            // The repository-side run is stopped before the base class handles its own stop.
            repository.StopCurrentAnalysis();
            base.StopAnalysis();
        }
    }
}
