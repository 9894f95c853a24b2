/*
 * Holds the category part of a find-similar search: the chosen category, how strictly it must
 * match, and the root categories the user may pick from. The constructor copies the scope, then
 * Setup seeds the selection from the component's own category and turns the filter on. Edits to
 * SelectedCategory or SearchAccuracy go through SetAndRun with OnSelectionChanged, so subscribers
 * to SelectionChanged hear of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public class CategoryFilterViewModel : ViewModelBase, ISearchAccuracyFilter, INotifyPropertyChanged, IValueEditor
    {
        /// <summary>
        /// Only Setup sets this, so it is true once construction finishes.
        /// </summary>
        public bool IsEnabled { get; private set; }
        public string Id { get; set; }
        public event Action SelectionChanged;
        public CategoryViewModel SelectedCategory { get => selectedCategory; set => SetAndRun( ref selectedCategory, value, OnSelectionChanged, nameof( SelectedCategory ) ); }
        public List<CategoryViewModel> RootCategoriesScope { get; set; }

        public string Name { get; set; } = "Category";
        public string DisplayName { get; set; } = "Category";
        public SearchAccuracy SearchAccuracy { get => searchAccuracy; set => SetAndRun( ref searchAccuracy, value, OnSelectionChanged, nameof( SearchAccuracy ) ); }

        public ValueEditType ValueEditType { get; } = ValueEditType.Custom;

        public IEnumerable<SearchAccuracy> AvailableSearchAccuracies { get; } = new[]
        {
            SearchAccuracy.Any,
            SearchAccuracy.Same,
            SearchAccuracy.Different
        };

        public CategoryFilterViewModel(CategoryViewModel componentCategory, IEnumerable<CategoryViewModel> categoriesScope)
        {
            this.componentCategory = componentCategory;

            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this scope; a null sequence throws here.
            RootCategoriesScope = categoriesScope.ToList();

            Setup();
        }

        private void Setup()
        {
            SelectedCategory = componentCategory;
            // A null or all-categories starting point leaves SearchAccuracy at its default enum
            // value, while a specific category starts at Same.
            if(componentCategory != null && !componentCategory.IsAllCategory)
            {
                SearchAccuracy = SearchAccuracy.Same;
            }
            IsEnabled = true;
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        private readonly CategoryViewModel componentCategory;
        private CategoryViewModel selectedCategory;
        private SearchAccuracy searchAccuracy;
    }
}
