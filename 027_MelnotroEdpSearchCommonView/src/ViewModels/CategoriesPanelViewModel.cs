/*
 * Presentation model for the categories panel. It owns a CategoriesCollectionViewModel and fills
 * it with trees built by CategoryViewModelFactory. It filters the trees by search text, selects
 * categories by id, name or position, expands the ancestors of a selected item and raises
 * BringIntoViewRequested so the view can scroll to it. The constructor registers a
 * "CategorySelected" handler with the event manager that re-raises the selection-derived
 * properties. A recent-categories service can be attached later; without one, recent tracking does
 * nothing.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
    using Melnotro.Edp.Search.Common.View.Services;
    using Melnotro.Edp.Search.Common.View.Utils;

    public sealed class CategoriesPanelViewModel : NotifyPropertyChangedBase, IBringItemIntoViewController
    {
        private readonly CategoryViewModelFactory categoryFactory;
        private readonly IEventManager eventManager;

        /// <summary>
        /// Optional, set through SetRecentCategoryService rather than the constructor, so it stays
        /// null until that call.
        /// </summary>
        private IRecentCategoriesService recentCategoriesService;

        private bool hasCategories;

        public CategoriesPanelViewModel(
            CategoriesCollectionViewModel categoriesCollection,
            CategoryViewModelFactory categoryFactory,
            IEventManager eventManager)
        {
            this.categoryFactory = categoryFactory;
            this.eventManager = eventManager;
            this.RecentCategories = new ObservableCollectionEx<CategoryViewModel>();
            this.CategoriesCollection = categoriesCollection;

            this.SearchText = new SearchTextViewModel(this.ApplySearchText);
            this.eventManager.RegisterEventHandler("CategorySelected", this.OnCategoryChangedAsync);
        }

        public void SetRecentCategoryService(IRecentCategoriesService recentCategoriesService)
        {
            this.recentCategoriesService = recentCategoriesService;
            this.UpdateRecentCategoriesChange();
        }

        public ObservableCollectionEx<CategoryViewModel> RecentCategories { get; }

        public SearchTextViewModel SearchText { get; }

        public CategoriesCollectionViewModel CategoriesCollection { get; }

        public bool HasCategories
        {
            get => this.hasCategories;
            set
            {
                this.Set(ref this.hasCategories, value, nameof(this.HasCategories));
            }
        }

        /// <summary>
        /// Upper-cases the text once before the recursive walk, so IsMatch gets the same form at
        /// every level. Null stays null.
        /// </summary>
        private void ApplySearchText(string searchText)
        {
            this.ApplySearchText(this.CategoriesCollection.Values, searchText?.ToUpper());
        }

        /// <summary>
        /// Each node's visibility depends only on its own IsMatch result. Children are visited
        /// whatever their parent's result is.
        /// </summary>
        private void ApplySearchText(IEnumerable<CategoryViewModel> viewModels, string searchText)
        {
            foreach (var vm in viewModels)
            {
                vm.IsVisible = vm.IsMatch(searchText);
                this.ApplySearchText(vm.SubCategories, searchText);
            }
        }

        /// <summary>
        /// The count flag is recomputed after the replace so an empty input clears it.
        /// </summary>
        public void SetRootCategories(IEnumerable<CategoryValue> rootCategories)
        {
            IEnumerable<CategoryViewModel> viewModels = rootCategories.Select(this.categoryFactory.CreateRootCategory);

            this.CategoriesCollection.SetCategories(viewModels);
            this.HasCategories = this.CategoriesCollection.Values.Any();
        }

        public CategoryViewModel CreateRootCategory(CategoryValue category)
        {
            return this.categoryFactory.CreateRootCategory(category);
        }

        public void AddRootCategory(CategoryViewModel categoryViewModel)
        {
            this.CategoriesCollection.AddCategory(categoryViewModel);
            this.HasCategories = true;
        }

        public void RemoveRootCategory(CategoryViewModel viewModel)
        {
            this.CategoriesCollection.RemoveCategory(viewModel);

            this.HasCategories = this.CategoriesCollection.Values.Any();
        }

        public CategoryViewModel GetRootCategory(object id)
        {
            // Compared with object.Equals, so boxed ids match by value.
            return this.CategoriesCollection.RootScopeCategories.FirstOrDefault(x => object.Equals(x.Id, id));
        }

        /// <summary>
        /// Reuses existing top-level view models whose UniqueServerId matches, keeping their state,
        /// and builds new ones for the rest. ToList runs every lookup against the old Values before
        /// SetCategories replaces them.
        /// </summary>
        public void UpdateRootCategories(IEnumerable<CategoryValue> categories)
        {
            var viewModels = categories.Select(x => this.CategoriesCollection.Values.FirstOrDefault(c => c.UniqueServerId == x.UniqueServerId) ?? this.categoryFactory.CreateRootCategory(x)).ToList();

            this.CategoriesCollection.SetCategories(viewModels);

            this.HasCategories = this.CategoriesCollection.Values.Any();
        }

        public void SelectFirstRootCategory()
        {
            CategoryViewModel rootFirst = this.CategoriesCollection.Values.FirstOrDefault();

            this.SetSelected(rootFirst);
        }

        /// <summary>
        /// Finds the first top-level unmanaged category whose DisplayValue contains the name, using
        /// a case-sensitive ordinal match. It then selects by that item's Id so the tree is
        /// expanded. With no name or no match, the first root is selected.
        /// </summary>
        public void SelectUnmanagedCategoryByNameOrFirst(string unmanagedName)
        {
            if (!string.IsNullOrEmpty(unmanagedName))
            {
                CategoryViewModel unmanaged = this.CategoriesCollection.Values.FirstOrDefault(v => !v.IsManaged && v.DisplayValue.Contains(unmanagedName));

                if (unmanaged != null)
                {
                    this.SelectCategoryByIdOrFirst(unmanaged.Id);
                    return;
                }
            }

            CategoryViewModel rootFirst = this.CategoriesCollection.Values.FirstOrDefault();

            this.SetSelected(rootFirst);
        }

        /// <summary>
        /// An item matches if its Id equals id by object.Equals, or if the last backslash segment
        /// of its Id string equals id.ToString(). The first match in the flattened list is selected
        /// and its ancestors expanded. A null id or no match falls back to the first root, which
        /// may be null when the tree is empty.
        /// </summary>
        public void SelectCategoryByIdOrFirst(object id)
        {
            if (id != null)
            {
                var allCategories = this.CategoriesCollection.Values.GetFlatListFromTree(c => c.SubCategories).ToArray();

                foreach (CategoryViewModel category in allCategories)
                {
                    string idString = this.GetStringId(category);
                    if (object.Equals(category.Id, id) || string.Equals(idString, id.ToString()))
                    {
                        this.SetSelected(category);

                        this.ExpandTreeForCategory(category, allCategories);
                        return;
                    }
                }
            }
           
            this.SelectFirstRootCategory();
        }

        /// <summary>
        /// Trailing backslashes are trimmed, then the text after the last backslash is returned.
        /// For example, "Src\Group\" becomes "Src\Group" and then "Group". An Id with no backslash
        /// is returned trimmed.
        /// </summary>
        private string GetStringId(CategoryViewModel category)
        {
            var str = category.Id.ToString().TrimEnd('\\');
            if (!str.Contains('\\'))
            {
                return str;
            }
            var pos = str.LastIndexOf('\\') + 1;
            if (str.Length > pos)
            {
                str = str.Substring(pos);
            }
            return str;
        }

        /// <summary>
        /// Scopes the view to the first top-level item's children and hides that item itself. First
        /// throws when there are no categories.
        /// </summary>
        public void SetScopeToFirstSoruce()
        {
            this.CategoriesCollection.RootScopeCategory = this.CategoriesCollection.Values.First();
            this.CategoriesCollection.RootScopeCategory.IsVisible = false;
        }

        /// <summary>
        /// Returns the first top-level item that is selected or has a selected descendant. It gives
        /// null when there is none or when its Value is not a CategoryValue.
        /// </summary>
        public CategoryValue GetSelectedRoot()
        {
            return this.CategoriesCollection.Values.FirstOrDefault(c => c.IsSelected || c.IsChildSelected)?.Value as CategoryValue;
        }

        /// <summary>
        /// Each step finds the parent by scanning all categories for one whose SubCategories
        /// contains the item. Every ancestor up to the top is expanded, but not the category
        /// itself.
        /// </summary>
        private void ExpandTreeForCategory(CategoryViewModel categoryViewModel, CategoryViewModel[] allCategories)
        {
            CategoryViewModel GetCategoryParent(CategoryViewModel model)
            {
                return allCategories.FirstOrDefault(c => c.SubCategories.Contains(model));
            }

            CategoryViewModel parent = GetCategoryParent(categoryViewModel);

            while (parent != null)
            {
                parent.IsExpanded = true;
                parent = GetCategoryParent(parent);
            }
        }

        public event Action<object> BringIntoViewRequested;

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a null invoke. A null item is passed through as is.
        /// </summary>
        public void SetSelected(CategoryViewModel categoryViewModel)
        {
            this.CategoriesCollection.SelectedFilterValue = categoryViewModel;

            var bvr = this.BringIntoViewRequested;
            bvr?.Invoke(categoryViewModel);
        }

        /// <summary>
        /// Wraps the values in an unnamed FilterGroup with the default descriptor, so the
        /// collection's group-based selection logic can be reused.
        /// </summary>
        public void SetSelected(IEnumerable<CategoryValue> categories)
        {
            this.CategoriesCollection.SetSelected(new FilterGroup(string.Empty, string.Empty, string.Empty, false, categories, ValueDescriptor.Default));
        }

        public List<CategoryValue> GetSelected()
        {
            return this.CategoriesCollection.GetSelected().Values.OfType<CategoryValue>().ToList();
        }

        /// <summary>
        /// Unlike GetSelected, this also includes the SubValues of each selected value, flattened
        /// by Traverse.
        /// </summary>
        public List<CategoryValue> GetSelectedRecursively()
        {
            return this.CategoriesCollection.GetSelected().Values
                .OfType<CategoryValue>().Traverse(s => s.SubValues).ToList();
        }

        public void UpdateCounts(IDictionary<string, int> categoriesCounts)
        {
            this.CategoriesCollection.UpdateCounts(categoriesCounts);
        }

        public void Reset()
        {
            this.CategoriesCollection.Reset();
        }
        
        #region debug

        public bool HasSelectedScope => this.CategoriesCollection.HasSelectedScope;

        public bool HasSelected => this.CategoriesCollection.HasSelected;

        public int SelectedCount => this.CategoriesCollection.SelectedCount;

        public string DebugStr => $"Selected {this.SelectedCount}, Hash : {this.GetHashCode()}";

        #endregion
        /// <summary>
        /// Runs as the "CategorySelected" handler registered in the constructor and returns an
        /// already-completed task.
        /// </summary>
        public Task OnCategoryChangedAsync()
        {
            this.OnSelectionChanged();
            return Task.FromResult(true);
        }

        public void OnSelectionChanged()
        {
            this.RaisePropertyChanged(nameof(this.HasSelectedScope));
            this.RaisePropertyChanged(nameof(this.HasSelected));
            this.RaisePropertyChanged(nameof(this.SelectedCount));
            this.RaisePropertyChanged(nameof(this.DebugStr));
            this.CategoriesCollection.OnSelectionChanged();
        }

        public void SelectFirstIfNeeded()
        {
            CategoryValue selectedCategory = this.GetSelectedRoot();
            if (selectedCategory != null)
            {
                return;
            }

            this.SelectFirstRootCategory();
        }

        /// <summary>
        /// Checks only whether a top-level item with the same UniqueServerId exists, not whether it
        /// is selected. A null category compares against a null id.
        /// </summary>
        public void SelectExistingOrFirstIfNeeded(CategoryValue category)
        {
            CategoryViewModel selectedCategory = this.CategoriesCollection?.Values?.FirstOrDefault(s => s.UniqueServerId == category?.UniqueServerId);
            if (selectedCategory != null)
            {
                return;
            }

            this.SelectFirstRootCategory();
        }

        /// <summary>
        /// Records usage for each selected item with Level of 0 or more, then rebuilds
        /// RecentCategories from the service. The rebuild happens inside the block returned by
        /// DeclareSuppressChangeEventsBlock, which ends with the using.
        /// </summary>
        public void UpdateRecentCategoriesChange()
        {
            if (this.recentCategoriesService == null)
            {
                return;
            }

            var allCategories = this.CategoriesCollection.Values.GetFlatListFromTree(c => c.SubCategories).ToArray();

            var selectedCategories = allCategories.Where(c => c.IsSelected && c.Level >= 0);
            foreach (var category in selectedCategories)
            {
                this.recentCategoriesService.RegisterCategoryUsage(category.UniqueServerId);
            }

            using (this.RecentCategories.DeclareSuppressChangeEventsBlock())
            {
                this.RecentCategories.ReplaceAll(this.recentCategoriesService.GetRecentCategories(allCategories));
            }
        }

        public void AddOrReplace(CategoryViewModel category)
        {
            this.CategoriesCollection.AddOrReplace(category);
        }
    }
}
