/*
 * Results step that holds a row view model for each result in the model and rebuilds the rows on
 * request. Its status comes from the model, and its name shows the result count.
 */
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Results
{
    public class SimulationResultsViewModel : BaseStepViewModel
    {
        private readonly SimulationResultsModel model;
        private readonly IRepository repository;

        public SimulationResultsViewModel(SimulationResultsModel model, IRepository repository)
        {
            this.model = model;
            this.repository = repository;
            Results = new ObservableCollectionEx<SimulationResultViewModel>();
            Results.AddRangeSuppressChangeEvents(model.Results.Select(x => new SimulationResultViewModel(x, repository)));
        }

        /// <summary>
        /// The count is appended only when there are results. For example, with 3 results the name
        /// reads "&lt;step name&gt; (3)".
        /// </summary>
        public override string StepName => Results.Count == 0 ? model.StepName : $"{model.StepName} ({Results.Count})";

        public override StepStatus StepStatus => model.StepStatus;

        public ObservableCollectionEx<SimulationResultViewModel> Results { get; }

        public void UpdateResults()
        {
            // Clearing and refilling happen inside one suppress block. New row objects are
            // created, so references to earlier rows no longer match the list.
            using (Results.DeclareSuppressChangeEventsBlock())
            {
                Results.Clear();
                Results.AddRange(model.Results.Select(x => new SimulationResultViewModel(x, repository)));
            }

            UpdateStatus();
        }

        /// <summary>
        /// Also raises Results and then refreshes every row, so bindings re-read both the
        /// collection and each lock state.
        /// </summary>
        public void UpdateStatus()
        {
            OnPropertyChanged(nameof(StepStatus));
            OnPropertyChanged(nameof(StepName));
            OnPropertyChanged(nameof(Results));
            foreach (var result in Results)
            {
                result.UpdateStatus();
            }
        }
    }
}
