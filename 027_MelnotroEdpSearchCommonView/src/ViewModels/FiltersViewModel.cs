/*
 * Combines the category panel, the parameter filters and the keyword filter into one filter state,
 * with a single reset command and a combined HasSelected. It listens to three event manager
 * events. Category selection and parameter filter changes both refresh the selection state of
 * every part, while a keyword change only re-raises HasSelected. The handlers finish synchronously
 * and return completed tasks.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Common;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public sealed class FiltersViewModel : NotifyPropertyChangedBase
    {
        public CategoriesPanelViewModel CategoriesPanel { get; }

        public ParameterFiltersViewModel ParameterFilters { get; }

        public ICommand ResetCommand { get; }

        /// <summary>
        /// True if any one of the three parts has a selection.
        /// </summary>
        public bool HasSelected => CategoriesPanel.HasSelected || ParameterFilters.HasSelected || SearchKeywordFilter.IsSelected;

        public TextValueFilterViewModel SearchKeywordFilter { get; }

        public string SearchKeywordText
        {
            // Reads as empty unless the keyword filter is selected; setting it writes the text
            // without selecting the filter.
            get => SearchKeywordFilter.IsSelected ? SearchKeywordFilter.Text : string.Empty;
            set => SearchKeywordFilter.Text = value;
        }

        public FiltersViewModel(CategoriesPanelViewModel categoriesPanel, ParameterFiltersViewModel parameterFilters, TextValueFilterViewModel searchKeyworkFilter, IEventManager manager)
        {
            CategoriesPanel = categoriesPanel;
            ParameterFilters = parameterFilters;
            ResetCommand = new SimpleCommand(Reset);
            SearchKeywordFilter = searchKeyworkFilter;

            manager.RegisterEventHandler("CategorySelected", CategorySelectedHandler);
            manager.RegisterEventHandler("ParameterFiltersChanged", ParameterFiltersChanged);
            manager.RegisterEventHandler("KeywordFilterChanged", KeywordFilterChangedHandler);
        }

        private Task ParameterFiltersChanged()
        {
            return SaveStateForCategoryAsync();
        }

        private Task CategorySelectedHandler()
        {
            return LoadStateForCategoryAsync();
        }

        private Task KeywordFilterChangedHandler()
        {
            OnPropertyChanged("HasSelected");
            return Task.FromResult(true);
        }

        private void Reset()
        {
            // The keyword filter is cleared first, then categories and parameter filters are
            // reset, in that order.
            SearchKeywordFilter.IsSelected = false;

            CategoriesPanel.Reset();
            ParameterFilters.Reset();
        }

        private void OnSelectionChanged()
        {
            RaisePropertyChanged("HasSelected");
            CategoriesPanel.OnSelectionChanged();
            ParameterFilters.OnSelectionChanged(null);
        }

        private Task LoadStateForCategoryAsync()
        {
            OnSelectionChanged();

            return Task.FromResult(true);
        }

        private Task SaveStateForCategoryAsync()
        {
            OnSelectionChanged();
            return Task.FromResult(true);
        }


    }
}
