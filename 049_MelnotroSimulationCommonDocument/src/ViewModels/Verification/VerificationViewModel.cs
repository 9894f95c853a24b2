/*
 * Verification step that mirrors the model's electrical and component warnings as row view models
 * and computes an overall status and one status per check. The warning lists are filled once in
 * the constructor. UpdateStatus only re-raises the computed statuses and does not rebuild the
 * lists.
 */
using System.ComponentModel;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Verification
{
    public class VerificationViewModel : BaseStepViewModel
    {
        private readonly IRepository repository;
        private readonly VerificationModel model;

        private ICollectionView componentCheckWarningsView;
        private ICollectionView electricalCheckWarningsView;

        public VerificationViewModel(VerificationModel model, IRepository repository)
        {
            this.model = model;
            this.repository = repository;

            ElectricalCheckWarnings = new ObservableCollectionEx<ElectricalCheckWarningViewModel>();
            ElectricalCheckWarnings.AddRangeSuppressChangeEvents(
                model.ElectricalWarnings.Select(x => new ElectricalCheckWarningViewModel(x)));

            ComponentCheckWarnings = new ObservableCollectionEx<ComponentCheckWarningViewModel>();
            ComponentCheckWarnings.AddRangeSuppressChangeEvents(
                model.ComponentWarnings.Select(x => new ComponentCheckWarningViewModel(x)));
        }

        /// <summary>
        /// Uses a null-conditional read, so StepName is null rather than throwing when model is
        /// null.
        /// </summary>
        public override string StepName => model?.StepName;

        /// <summary>
        /// The checks run in order: invalid repository data gives Unknown, then an active or
        /// disabled step gives Unknown, then any warning gives NeedFixes. Component warnings are
        /// counted on the model and electrical warnings on the view-model list. For example, with
        /// valid data, the step enabled and inactive, 0 component warnings and 2 electrical
        /// warnings, the result is NeedFixes.
        /// </summary>
        public override StepStatus StepStatus
        {
            get
            {
                if (!repository.IsDataInValidState())
                {
                    return StepStatus.Unknown;
                }

                if (IsActive || !IsEnabled)
                {
                    return StepStatus.Unknown;
                }

                if (model.ComponentWarnings.Count > 0 || ElectricalCheckWarnings.Count > 0)
                {
                    return StepStatus.NeedFixes;
                }

                return StepStatus.Done;
            }
        }

        public ObservableCollectionEx<ElectricalCheckWarningViewModel> ElectricalCheckWarnings { get; }

        /// <summary>
        /// Unlike StepStatus, the per-check status ignores the repository state and the active and
        /// enabled flags, and depends only on the warning count.
        /// </summary>
        public StepStatus ElectricalCheckStepStatus
        {
            get
            {
                if (ElectricalCheckWarnings.Count > 0)
                {
                    return StepStatus.NeedFixes;
                }

                return StepStatus.Done;
            }
        }

        public ICollectionView ElectricalCheckWarningsView =>
            electricalCheckWarningsView ?? (electricalCheckWarningsView = GetCollectionView(ElectricalCheckWarnings));

        public ObservableCollectionEx<ComponentCheckWarningViewModel> ComponentCheckWarnings { get; }

        public StepStatus ComponentCheckStepStatus
        {
            get
            {
                if (ComponentCheckWarnings.Count > 0)
                {
                    return StepStatus.NeedFixes;
                }

                return StepStatus.Done;
            }
        }

        /// <summary>
        /// Component warnings are shown grouped by their WarningGroup value.
        /// </summary>
        public ICollectionView ComponentCheckWarningsView =>
            componentCheckWarningsView ?? (componentCheckWarningsView = GetCollectionView(ComponentCheckWarnings, nameof(ComponentCheckWarning.WarningGroup)));

        /// <summary>
        /// Raises change notifications for all three computed statuses so bindings re-read them,
        /// for example after the repository's data state changes.
        /// </summary>
        public void UpdateStatus()
        {
            OnPropertyChanged(nameof(StepStatus));
            OnPropertyChanged(nameof(ElectricalCheckStepStatus));
            OnPropertyChanged(nameof(ComponentCheckStepStatus));
        }
    }
}
