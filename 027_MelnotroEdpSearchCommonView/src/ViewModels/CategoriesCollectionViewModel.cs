/*
 * Keeps the category filter group as a tree of CategoryViewModel items and handles selection,
 * result counts and keyboard-style previous/next movement through that tree. Top-level items live
 * in the inherited Values collection, and flattening walks SubCategories from them.
 * RootScopeCategories is the level the UI shows: either those top-level items, or the children of
 * RootScopeCategory once a scope is set. Every add, remove or replace raises change notices for
 * RootScopeCategories and HasSelectedScope, because neither is stored and bindings would otherwise
 * keep stale values.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
    using Melnotro.Edp.Search.Common.View.Abstractions;
    using Melnotro.Edp.Search.Common.View.Utils;

    public sealed class CategoriesCollectionViewModel : FilterGroupViewModel<CategoryViewModel>
    {
        private ICommand selectPreviousCategory;

        private ICommand selectNextCategory;

        private ICommand selectCategoryCommand;

        /// <summary>
        /// UpdateCounts sets a count on every flattened item, using 0 when none is given, so after
        /// any call this is true whenever the tree is non-empty.
        /// </summary>
        public bool HasResultCount
        {
            get
            {
                return this.GetFlatList().Any(c => c.ResultsCount.HasValue);
            }
        }

        private CategoryViewModel rootScopeCategory;

        public CategoryViewModel RootScopeCategory
        {
            get => this.rootScopeCategory;
            // The notice goes out under RootScopeCategories, the derived list that changes with
            // this value, so views bound to it re-read it.
            set => this.Set(ref this.rootScopeCategory, value, nameof(this.RootScopeCategories));
        }

        public ObservableCollectionEx<CategoryViewModel> RootScopeCategories
        {
            get
            {
                if (this.RootScopeCategory == null)
                {
                    return this.Values;
                }
                return this.RootScopeCategory.SubCategories;
            }
        }

        /// <summary>
        /// Flattens from Values rather than RootScopeCategories, so counts and IsSelectedFilter
        /// also reach items outside the current scope.
        /// </summary>
        protected override IEnumerable<CategoryViewModel> GetFlatList()
        {
            return this.Values.GetFlatListFromTree(c => c.SubCategories);
        }

        /// <summary>
        /// Empty name and title, an empty value list and a search text model whose callback does
        /// nothing, since searching is driven from the panel.
        /// </summary>
        public CategoriesCollectionViewModel()
            : base(string.Empty, string.Empty, new List<CategoryViewModel>(), new SearchTextViewModel(s => { }))
        {
        }

        public ICommand SelectPreviousCategoryCommand
        {
            get
            {
                return this.selectPreviousCategory
                       ?? (this.selectPreviousCategory = new SimpleCommand(this.SelectPreviousCategoryExecute));
            }
        }

        public ICommand SelectNextCategoryCommand
        {
            get
            {
                return this.selectNextCategory
                       ?? (this.selectNextCategory = new SimpleCommand(this.SelectNextCategoryExecute));
            }
        }

        public ICommand SelectCategoryCommand
        {
            get
            {
                return this.selectCategoryCommand
                       ?? (this.selectCategoryCommand = new RelayCommand<CategoryViewModel>(this.SelectCategory));
            }
        }

        private void SelectCategory(CategoryViewModel category)
        {
            if (category != null)
            {
                this.SelectedFilterValue = category;
            }
        }


        public void SetCategories(IEnumerable<CategoryViewModel> categoryViewModels)
        {
            this.Values.ReplaceAll(categoryViewModels);
            this.OnPropertyChanged(nameof(this.RootScopeCategories));
            this.OnPropertyChanged(nameof(this.HasSelectedScope));
        }

        /// <summary>
        /// Only top-level items are searched. A match is replaced at the same index, so order is
        /// kept. Otherwise the item is appended.
        /// </summary>
        public void AddOrReplace(CategoryViewModel newItem)
        {
            var itemToReplace = this.Values.FirstOrDefault(x => x.Id == newItem.Id);
            if (itemToReplace != null)
            {
                var indexToReplace = this.Values.IndexOf(itemToReplace);
                this.Values[indexToReplace] = newItem;
            }
            else
            {
                this.Values.Add(newItem);
            }

            this.OnPropertyChanged(nameof(this.RootScopeCategories));
            this.OnPropertyChanged(nameof(this.HasSelectedScope));
        }

        public void AddCategory(CategoryViewModel categoryViewModel)
        {
            this.Values.Add(categoryViewModel);
            this.OnPropertyChanged(nameof(this.RootScopeCategories));
            this.OnPropertyChanged(nameof(this.HasSelectedScope));
        }

        public void RemoveCategory(CategoryViewModel categoryViewModel)
        {
            this.Values.Remove(categoryViewModel);
            this.OnPropertyChanged(nameof(this.RootScopeCategories));
            this.OnPropertyChanged(nameof(this.HasSelectedScope));
        }

        /// <summary>
        /// Child-selected flags are refreshed before IsSelectedFilter is copied and listeners are
        /// notified, so handlers see a consistent tree. Only the current root-scope items are
        /// refreshed.
        /// </summary>
        public override void SetSelected(FilterGroup group)
        {
            base.SetSelected(@group);

            foreach (CategoryViewModel rootCategory in this.RootScopeCategories)
            {
                rootCategory.UpdateChildSelected();
            }

            this.UpdateSelectedFilter();
            this.OnSelectionChanged();
        }

        /// <summary>
        /// Hidden items, such as those filtered out by search text, do not count as a selected
        /// scope even when selected.
        /// </summary>
        public bool HasSelectedScope => this.RootScopeCategories.Any(c => (c.IsSelected || c.IsChildSelected) && c.IsVisible);

        /// <summary>
        /// Keys are each item's Id as a string. A null dictionary or a missing key gives 0. For
        /// example, {"7": 12} sets 12 on Id 7 and 0 on all others.
        /// </summary>
        public void UpdateCounts(IDictionary<string, int> categoriesCounts)
        {
            foreach (var category in this.GetFlatList())
            {
                if (categoriesCounts != null && categoriesCounts.TryGetValue(category.Id.ToString(), out int count))
                {
                    category.ResultsCount = count;
                }
                else
                {
                    category.ResultsCount = 0;
                }
            }
        }

        /// <summary>
        /// Copies each item's IsSelected into IsSelectedFilter across the whole flattened tree.
        /// </summary>
        public void UpdateSelectedFilter()
        {
            foreach (var g in this.GetFlatList())
            {
                g.IsSelectedFilter = g.IsSelected;
            }
        }

        /// <summary>
        /// Moves to the previous sibling, or from a first sibling up to its parent. It does not
        /// step down into the previous sibling's children. From the first root-level item it wraps
        /// to the last root-scope item.
        /// </summary>
        private void SelectPreviousCategoryExecute()
        {
            var selected = this.SelectedFilterValue;
            if (selected == null)
            {
                return;
            }

            var items = this.GetSameLevelItems(selected);
            if (selected == items.First())
            {
                if (!this.TrySelectAnchestor(selected))
                {
                    // the last item needs to be selected
                    // This works only on root group categories
                    this.SelectedFilterValue = this.RootScopeCategories.LastOrDefault();
                }

                return;
            }

            var previousIndex = items.IndexOf(selected) - 1;
            this.SelectedFilterValue = items[previousIndex];
        }

        /// <summary>
        /// Depth-first forward move. An item with children goes to its first child. A last sibling
        /// climbs through TrySelectNextAnchestor. Otherwise it goes to the next sibling.
        /// </summary>
        private void SelectNextCategoryExecute()
        {
            var selected = this.SelectedFilterValue;
            if (selected == null)
            {
                return;
            }
            if (selected.Children?.Any() == true)
            {
                this.SelectedFilterValue = selected.Children.FirstOrDefault();
                return;
            }

            var items = this.GetSameLevelItems(selected);

            if (selected == items.Last())
            {
                if (!this.TrySelectNextAnchestor(selected))
                {
                    // the first item needs to be selected
                    // This works only on root group categories
                    this.SelectedFilterValue = this.RootScopeCategories.FirstOrDefault();
                }

                return;
            }

            var nextIndex = items.IndexOf(selected) + 1;
            this.SelectedFilterValue = items[nextIndex];
        }

        private bool TrySelectAnchestor(CategoryViewModel selected)
        {
            if (selected.Parent == null)
            {
                return false;
            }

            this.SelectedFilterValue = (CategoryViewModel)selected.Parent;
            return true;
        }

        /// <summary>
        /// Climbs while the current ancestor is the last of its own siblings, then selects the
        /// sibling after it. For roots [A[A1,A2], B], moving from A2 gives parent A, which is not
        /// last among roots, so B is selected. From a childless last child of B, B is last, its
        /// parent is null, and selection wraps to the first root.
        /// </summary>
        private bool TrySelectNextAnchestor(CategoryViewModel selected)
        {
            IParentChildren<CategoryViewModel> parent = selected.Parent;
            if (parent == null)
            {
                return false;
            }

            // Siblings of the parent are its parent's children, or the root-scope items when the
            // parent is top-level.
            List<CategoryViewModel> parentItems = parent.Parent?.Children.ToList() ?? this.RootScopeCategories.ToList();
            List<CategoryViewModel> items = parentItems;

            while (parent == items.Last())
            {
                parent = parent.Parent;
                if (parent == null)
                {
                    // the first item needs to be selected
                    // This works only on root group categories
                    this.SelectedFilterValue = this.RootScopeCategories.FirstOrDefault();
                    return true;
                }

                items = parent.Parent?.Children.ToList() ?? this.RootScopeCategories.ToList();
            }

            // The loop exits only when parent is not the last item, so nextIndex stays within
            // items.
            int nextIndex = items.IndexOf((CategoryViewModel)parent) + 1;
            this.SelectedFilterValue = items[nextIndex];
            return true;
        }

        /// <summary>
        /// Returns a snapshot list, so IndexOf and indexing work on a fixed order. Root-level items
        /// use the current root scope, not all Values.
        /// </summary>
        private List<CategoryViewModel> GetSameLevelItems(IParentChildren<CategoryViewModel> category)
        {
            var parent = category.Parent;
            if (parent == null)
            {
                return this.RootScopeCategories.ToList();
            }
            return parent.Children.ToList();
        }
    }
}
