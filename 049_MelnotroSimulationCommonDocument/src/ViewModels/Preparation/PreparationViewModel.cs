/*
 * Drives the preparation step by mirroring the model's simulation sources and probes as child view
 * models, and lets the view add or remove them through commands. Each command goes to the
 * repository first and changes the local list only when the repository returns a new object or
 * reports success, so the lists follow the model. Probes are built through ProbeViewModel.Create,
 * which can return null, and those entries are dropped, so Probes can hold fewer items than
 * model.Probes. Only the simulation sources affect the step status, and UpdateStatus refreshes the
 * status bindings after the source list changes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using Melnotro.Simulation.Common.DocumentViews.Properties;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Preparation
{
    public class PreparationViewModel : BaseStepViewModel
    {
        private readonly IRepository repository;
        private readonly PreparationModel model;

        private ICollectionView simulationSourcesView;
        private ICollectionView probesView;

        private ICommand addSimulationSourceCommand;
        private ICommand removeSimulationSourceCommand;
        private ICommand addProbeSourceCommand;
        private ICommand removeProbeSourceCommand;

        public PreparationViewModel(PreparationModel model, IRepository repository)
        {
            this.model = model;
            this.repository = repository;
            SimulationSources = new ObservableCollectionEx<SimulationSourceViewModel>();
            // The existing sources are wrapped once at construction and added with change events
            // suppressed, because no view is bound yet.
            SimulationSources.AddRangeSuppressChangeEvents(
                model.SimulationSources.Select(x => new SimulationSourceViewModel(x, repository)));
            Probes = new ObservableCollectionEx<ProbeViewModel>();
            // Entries for which Create returns null are filtered out, so every item in Probes is
            // non-null.
            Probes.AddRangeSuppressChangeEvents(
                (model.Probes.Select(x => ProbeViewModel.Create(x, model, repository)))
                .Where(x => x != null));
        }

        public override string StepName => model.StepName;

        /// <summary>
        /// Status is Unknown while the step is active or disabled, NeedFixes when there are no
        /// simulation sources, and Done otherwise. For example, with the step enabled and inactive
        /// and 0 sources, the result is NeedFixes. Probes never affect the result.
        /// </summary>
        public override StepStatus StepStatus
        {
            get
            {
                if (IsActive || !IsEnabled)
                {
                    return StepStatus.Unknown;
                }

                if (SimulationSources.Count == 0)
                {
                    return StepStatus.NeedFixes;
                }

                return StepStatus.Done;
            }
        }

        public ObservableCollectionEx<SimulationSourceViewModel> SimulationSources { get; }

        /// <summary>
        /// The collection view is created on first access through the base GetCollectionView and
        /// cached, so every binding shares one view.
        /// </summary>
        public ICollectionView SimulationSourcesView =>
            simulationSourcesView ?? (simulationSourcesView = GetCollectionView(SimulationSources));

        /// <summary>
        /// Returns an empty string as soon as at least one source exists, which matches the
        /// NeedFixes condition in StepStatus.
        /// </summary>
        public string SimulationSourceStatus => SimulationSources.Count == 0
            ? Resources.PreparationStep_SimulationSources_ErrorMessage
            : string.Empty;

        public ObservableCollectionEx<ProbeViewModel> Probes { get; }

        public ICollectionView ProbesView => probesView ?? (probesView = GetCollectionView(Probes));

        public ICommand AddSimulationSourceCommand =>
            addSimulationSourceCommand ?? (addSimulationSourceCommand = new RelayCommand<SimSourceType>(AddSimulationSource));

        /// <summary>
        /// A null result from the repository means nothing was added, so neither the list nor the
        /// status changes.
        /// </summary>
        private void AddSimulationSource(SimSourceType simSource)
        {
            var newSource = repository.AddSimulationSource(model, simSource);
            if (newSource == null)
            {
                return;
            }

            var simulationSourceViewModel = new SimulationSourceViewModel(newSource, repository);
            SimulationSources.Add(simulationSourceViewModel);
            UpdateStatus();
        }

        public ICommand RemoveSimulationSourceCommand =>
            removeSimulationSourceCommand
            ?? (removeSimulationSourceCommand =
                    new RelayCommand<SimulationSourceViewModel>(RemoveSimulationSource, vm => vm != null));

        private void RemoveSimulationSource(SimulationSourceViewModel viewModel)
        {
            // When the repository refuses the removal, the row stays in the list, but the status
            // is still refreshed.
            if (repository.RemoveSimulationSource(model, viewModel.Source))
            {
                SimulationSources.Remove(viewModel);
            }

            UpdateStatus();
        }

        public ICommand AddProbeSourceCommand =>
            addProbeSourceCommand ?? (addProbeSourceCommand = new RelayCommand<ProbeType>(AddProbeSource));

        /// <summary>
        /// Raises change notifications for both status properties, which are computed getters and
        /// do not notify on their own. Call it after SimulationSources changes.
        /// </summary>
        public void UpdateStatus()
        {
            OnPropertyChanged(nameof(StepStatus));
            OnPropertyChanged(nameof(SimulationSourceStatus));
        }

        private void AddProbeSource(ProbeType probeType)
        {
            // Unlike source changes, adding a probe does not call UpdateStatus, because StepStatus
            // does not depend on probes.
            var newProbeSource = repository.AddProbe(model, probeType);
            if (newProbeSource == null)
            {
                return;
            }

            // For a VD negative probe type Create returns null, and nothing is added to
            // the list.
            var probeViewModel = ProbeViewModel.Create(newProbeSource, model, repository);
            if (probeViewModel != null)
            {
                Probes.Add(probeViewModel);
            }
        }

        public ICommand RemoveProbeSourceCommand =>
            removeProbeSourceCommand ?? (removeProbeSourceCommand = new RelayCommand<ProbeViewModel>(RemoveProbeSource, vm => vm != null));

        private void RemoveProbeSource(ProbeViewModel viewModel)
        {
            // Both probes of a merged pair are passed so the repository can remove them together.
            // Probe2 is null for an unpaired probe.
            if (repository.RemoveProbeSource(model, viewModel.Probe1, viewModel.Probe2))
            {
                Probes.Remove(viewModel);
            }
        }
    }
}
