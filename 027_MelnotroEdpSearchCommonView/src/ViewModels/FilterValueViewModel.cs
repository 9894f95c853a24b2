/*
 * Base for one selectable filter value, tracking its selected, enabled, visible and modified state
 * and matching itself against a search string by its display text. Each selection change is
 * reported through the event manager as "ParameterFiltersChanged". Callers can freeze and unfreeze
 * that event by name to batch several changes, then raise it once with ForceRaiseSelectionChanged.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Common;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{DisplayValue}|Selected={IsSelected}|Enabled={IsEnabled}")]
    public abstract class FilterValueViewModel : NotifyPropertyChangedBase
    {
        private bool isSelected;
        private bool isEnabled;
        private bool isVisible;
        private ICommand clickCommand;

        public abstract string DisplayValue { get; }

        public abstract string BreadcrumpText { get; }

        protected IEventManager EventManager { get; }

        public virtual FilterValue Value { get; }

        public ICommand UnselectCommand { get; }

        public ParameterFilterGroupViewModel ParentViewModel { get; set; }

        public bool IsModified { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Once set, IsModified stays true even if the value is toggled back; only an
                // explicit assignment clears it.
                IsModified = IsModified || value != isSelected;
                SetAndRunTask(ref isSelected, value, OnSelectionChangedAsync);
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { Set(ref isEnabled, value); }
        }

        public bool IsVisible
        {
            get => isVisible;
            set => Set(ref isVisible, value);
        }

        public virtual bool IsMatch(string filter)
        {
            return IsMatchByBaseRule(filter);
        }

        protected bool IsMatchByBaseRule(string filter)
        {
            // Case-insensitive substring test on DisplayValue, where null or empty matches
            // everything. Example: "mm" matches "10 MM" but not "10 cm".
            return string.IsNullOrEmpty(filter) || DisplayValue.IndexOf(filter, System.StringComparison.OrdinalIgnoreCase) >-1;
        }

        public ICommand BreadCrumpClickCommand => clickCommand ?? (clickCommand = new SimpleCommand(BreadCrumpClickExecute));

        protected virtual void BreadCrumpClickExecute()
        {
            // With no parent set, a breadcrumb click does nothing.
            ParentViewModel?.OnBreadCrumpClick(this);
        }

        protected virtual Task OnSelectionChangedAsync()
        {
            return EventManager.RaiseEvent("ParameterFiltersChanged");
        }

        protected FilterValueViewModel(IEventManager eventManager, FilterValue value)
        {
            EventManager = eventManager;
            Value = value;
            // Unselecting through the command goes through the IsSelected setter, so it marks the
            // value modified and raises the change event.
            UnselectCommand = new SimpleCommand(() => IsSelected = false);
            // New values start enabled and visible but not selected.
            isEnabled = true;
            isVisible = true;
        }

        public virtual void FreezeSelectionChangedEvents()
        {
            EventManager.Freeze("ParameterFiltersChanged");
        }

        public virtual void UnFreezeSelectionChangedEvents()
        {
            EventManager.Unfreeze("ParameterFiltersChanged");
        }

        public void ForceRaiseSelectionChanged()
        {
            // Raises the selection event as if IsSelected had just changed, for use after a frozen
            // batch of changes.
            ExecuteTaskAsync(OnSelectionChangedAsync, "IsSelected");
        }
    }
}
