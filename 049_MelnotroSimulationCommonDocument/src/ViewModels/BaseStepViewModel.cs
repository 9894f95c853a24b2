/*
 * Base class for the dashboard's step view models. It tracks whether this step is the active one
 * and remembers that it was ever opened. When the step becomes active it raises StepActivated, so
 * a coordinator can switch off the other steps. Every change of IsActive also raises change
 * notification for StepStatus, so bindings re-read the status that the derived class computes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Data;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels
{
    public abstract class BaseStepViewModel : NotifyPropertyChangedBase, ISimulationStep
    {
        private bool isActive;

        public abstract string StepName { get; }

        public event EventHandler<BaseStepViewModel> StepActivated;

        public bool IsActive
        {
            get => isActive;
            set => SetAndRun(ref isActive, value, OnActiveStepChanged);
        }

        public bool WasOpened { get; set; }

        public abstract StepStatus StepStatus { get; }

        private bool isEnabled = true;

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value);
        }

        /// <summary>
        /// Runs after IsActive changes. StepActivated fires only when the step turns on, not when
        /// it turns off.
        /// </summary>
        private void OnActiveStepChanged()
        {
            if (isActive)
            {
                // WasOpened is set before the event is raised, so handlers already see it as true.
                WasOpened = true;
                OnStepActivated(this);
            }

            OnPropertyChanged(nameof(StepStatus));
        }

        /// <summary>
        /// Returns the default view that WPF keeps for this collection, so the grouping applies to
        /// every binding that uses that view. Each name in groups adds one more nested grouping
        /// level, in the order given.
        /// </summary>
        protected ICollectionView GetCollectionView(IList collection, params string[] groups)
        {
            var result = CollectionViewSource.GetDefaultView(collection);

            // Called with no group names, params passes an empty array; null only arrives if the
            // caller passes it explicitly.
            if (groups != null)
            {
                foreach (var propertyName in groups)
                {
                    result.GroupDescriptions.Add(new PropertyGroupDescription(propertyName));
                }
            }

            return result;
        }

        private void OnStepActivated(BaseStepViewModel e)
        {
            StepActivated?.Invoke(this, e);
        }
    }
}
