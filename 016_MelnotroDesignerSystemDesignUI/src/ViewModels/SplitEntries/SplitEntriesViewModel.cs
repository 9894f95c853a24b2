/*
 * Runs a split dialog for one module entry. Initialize shows the passed ModuleEntryModel as the
 * only item and subscribes to the check changes of its components. Each check change re-runs
 * UpdateActionAvailability, which keeps one component unchecked and refreshes whether Accept is
 * enabled. Accept stores the ids of the checked components as the dialog result, and Cancel sets
 * the result to null.
 */
using Melnotro.Designer.SystemDesign.Services.DialogDirector;
using Melnotro.Designer.SystemDesign.UI.Models.SplitEntries;
using Infrastructure.ModelReflection.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.SplitEntries
{
    [ViewModel(DialogType.SplitEntries)]
    public sealed class SplitEntriesViewModel: DialogItemsViewModel<ModuleEntryModel>
    {
        private bool showDetail;
        private IEnumerable<int> result;

        public SplitEntriesViewModel()
        {
            Title = "Split Entry";
        }


        public override void Initialize(object parameters)
        {
            // The result is reset and the item list cleared first, so a reused instance does not
            // keep the previous entry or selection; a parameter that is not a ModuleEntryModel
            // leaves the list empty.
            result = null;
            Items.Clear();
            if (parameters is ModuleEntryModel selectedEntry)
            {
                CurrentItem = selectedEntry;
                Items.Add(selectedEntry);

                ModuleEntryComponent[] components = (selectedEntry.Components ?? Enumerable.Empty<ModuleEntryComponent>()).ToArray();
                // With zero or one component there is nothing to split, so no component can be
                // checked.
                var disableRearrange = components.Length <= 1;
                foreach (var component in components)
                {
                    if (disableRearrange)
                    {
                        component.CanCheck = false;
                    }
                    component.IsCheckedChanged += UpdateActionAvailability;
                }
                this.NotifyPropertyChanged(() => ComponentType);
            }

            ItemsView.Refresh();
        }

        private void UpdateActionAvailability(object sender, bool value)
        {
            var checkedComponents = Items.SelectMany(i => i.Components).ToArray();
            // When all but one component are checked, the remaining unchecked one is locked, so
            // the whole entry can never be selected; for example, with 3 components and 2 checked,
            // 3 - 1 == 2 locks the third.
            if ((checkedComponents.Length - 1) == checkedComponents.Count(i => i.IsChecked))
            {
                checkedComponents.First(i => !i.IsChecked).CanCheck = false;
            }
            else
            {
                // Otherwise a component that the rule above locked is unlocked again once fewer
                // are checked.
                var disabledComponent = checkedComponents.FirstOrDefault(i => !i.CanCheck);
                if (disabledComponent != null)
                {
                    disabledComponent.CanCheck = true;
                }
            }

            OnPropertyChanged(nameof(IsComponentsForSplitSelected));
        }

        /// <summary>
        /// Falls back to Pin when there is no current item or it has no components.
        /// </summary>
        public ModuleEntryComponentType ComponentType => CurrentItem?.Components.FirstOrDefault()?.ComponentType ?? ModuleEntryComponentType.Pin;

        public bool ShowDetail
        {
            get { return showDetail; }
            set { SetAndNotify(ref showDetail, value); }
        }

        public bool IsComponentsForSplitSelected => Items.SelectMany(i => i.Components ?? Enumerable.Empty<ModuleEntryComponent>()).Any(c => c.IsChecked);

        protected override bool CanApplyChanges(object args)
        {
            // Accept stays disabled until at least one component is checked.
            return base.CanApplyChanges(args) && this.IsComponentsForSplitSelected;
        }

        protected override void ApplyChanges(object args)
        {
            result = Items.SelectMany(i => i.Components).Where(i => i.IsChecked).Select(component => component.Id).ToArray();
            base.ApplyChanges(args);
        }

        protected override void CancelChanges(object args)
        {
            result = null;            
            base.CancelChanges(args);
        }

        public override object GetResult()
        {
            // Returns the checked ids array, or null after cancel or before accept, instead of the
            // items collection that the base returns.
            return result;
        }

    }
}
