/*
 * Acts as the root context of one search source's category tree and owns a flat dictionary of
 * subcategory contexts keyed by category id. Each subcategory context is resolved from its own
 * child Autofac lifetime scope with that subcategory's view model registered. Managed sources can
 * preload a tree that holds only Uncategorized. For server sources, categories load first and
 * rebuild the dictionary; filters are then fetched in the background to fill facet counts and
 * restore expanded state. Expanded state is saved and loaded per source UniqueId through the
 * options manager. Work that touches view models is marshalled through Dispatcher.Invoke because
 * awaits use ConfigureAwait(false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Autofac;
using CategoryValue = Melnotro.Edp.Search.Common.Interfaces.Dto.Filters.CategoryValue;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{

    public class RootCategoryContextViewModel : CategoryContextViewModel
    {
        /// <summary>
        /// Parent scope from which each subcategory context gets its own child scope.
        /// </summary>
        private readonly ILifetimeScope scope;
        public bool IsLoading => CategoryViewModel.IsLoading || ParameterFilters.IsLoading;
        /// <summary>
        /// Flat across all depths: nested subcategories sit beside top-level ones, and
        /// Uncategorized is always present after a rebuild.
        /// </summary>
        public Dictionary<string, CategoryContextViewModel> SubCategoriesContext { get; }

        public void Preload()
        {
            // preload categories
            if (SearchSource.Type.IsManaged())
            {
                CreateSubcategoryContext(Enumerable.Empty<CategoryValue>());
            }
        }

        private bool IsIndexCategoriesConsistentWithTagged(List<CategoryValue> categoriesFromTags, List<CategoryValue> categoriesFromIndex)
        {
            // Both trees are flattened to their ids, compared without regard to case; example:
            // tags {A, B} and index {a, C} leave C after ExceptWith, so the result is false.
            var taggedCategories = new HashSet<string>(categoriesFromTags.Traverse(x => x.SubValues).Select(x => x.Id as string), StringComparer.OrdinalIgnoreCase);
            var indexCategories = new HashSet<string>(categoriesFromIndex.Traverse(x => x.SubValues).Select(x => x.Id as string), StringComparer.OrdinalIgnoreCase);

            // Check that the server index does not contain any category which is not tagged.
            // Note: this doesn't guarantee that index is fully up-to-date. For instance if you have new
            // library on the server and in addition you want to add new parameter to already existing library,
            // this check will pass wrongly.

            indexCategories.ExceptWith(taggedCategories);
            return !indexCategories.Any();
        }

        public async Task LoadCategoriesAndFiltersAsync()
        {
            if (SearchSource.Type != SearchSourceType.Server) return;
            try
            {
                // LoadFiltersAsync is started but not awaited, so this task finishes once
                // categories are built; an exception from loading categories is swallowed here.
                var categoriesFromTags = await LoadCategoriesAsync().ConfigureAwait(false);
                LoadFiltersAsync(categoriesFromTags);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs as async void, so its own failures must be caught inside; counts and saved settings
        /// are applied only after the subcategory contexts have been rebuilt.
        /// </summary>
        private async void LoadFiltersAsync(List<CategoryValue> categoriesFromTags)
        {
            try
            {
                var filters = await GetFiltersAsync().ConfigureAwait(false);
                Dispatcher.Invoke(() =>
                {
                    UpdateCategoryResultCount(filters.Categories, filters.TotalCount);
                    // Settings load after counts and after the rebuild, so stored expanded flags
                    // reach the new view models.
                    LoadSettings();
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Casts to IServerSearchSource, so the caller must make sure the source is a server one.
        /// The loading flag is cleared in finally even when the fetch throws, and the exception
        /// still reaches the caller.
        /// </summary>
        public async Task<List<CategoryValue>> LoadCategoriesAsync()
        {
            try
            {
                Dispatcher.Invoke(() => SetCategoriesLoading(true));
                var categories = await ((IServerSearchSource)SearchSource).GetCategoriesAsync().ConfigureAwait(false);
                Dispatcher.Invoke(() => CreateSubcategoryContext(categories));
                return categories;
            }
            finally
            {
                Dispatcher.Invoke(() => SetCategoriesLoading(false));
            }
        }

        private void SetCategoriesLoading(bool isCategoryLoading)
        {
            CategoryViewModel.IsLoading = isCategoryLoading;
            // Raised by hand because IsLoading is computed and has no setter of its own.
            OnPropertyChanged(nameof(IsLoading));
        }

        public bool IsFacetCountSupported { get; }

        public RootCategoryContextViewModel(ISearchSource searchSource, CategoryViewModelFactory factory,
            FilterGroupViewModelFactory filterFactory, ILifetimeScope scope, IUiDispatcher dispatcher,
            CategoryViewModel categoryViewModel, SearchContextViewModel contextSearchViewModel,
            CategoriesPanelViewModel categoriesPanel, IComponentSearchOptionsManager optionsManager, IEventManager eventManager)
            : base(dispatcher, searchSource, eventManager, factory, filterFactory, categoryViewModel, contextSearchViewModel, 
                categoriesPanel, optionsManager)
        {
            this.scope = scope;
            SubCategoriesContext = new Dictionary<string, CategoryContextViewModel>();
            // Read once here; every count update below is skipped when facets are unsupported.
            IsFacetCountSupported = searchSource.IsFacetCountSupported; 
        }

        public void UnregisterEvents()
        {
            SearchContextViewModel.UnregisterEventHandlers();
        }

        private void UpdateUncategorizedResultCount(long? totalCount)
        {
            if (!IsFacetCountSupported || !SubCategoriesContext.TryGetValue(CategoryValue.Uncategorized.UniqueServerId, out var uncategorized))
            {
                return;
            }

            // Sums every other dictionary entry, nested ones included, treating missing counts as
            // 0; example: total 100 with A=60 and B=30 leaves Uncategorized at 10.
            var categorizedCount = SubCategoriesContext
                .Where(x => x.Key != CategoryValue.Uncategorized.UniqueServerId)
                .Select(x => x.Value.CategoryViewModel)
                .Sum(x => x.ResultsCount ?? 0);
            uncategorized.CategoryViewModel.ResultsCount = totalCount - categorizedCount;
        }

        private void UpdateCategoryResultCount(IEnumerable<CategoryValue> categories, long? totalCount)
        {
            // The lifted comparison is false for null, so this rejects both a missing total and a
            // negative one.
            if (!IsFacetCountSupported || !(totalCount >= 0))
            {
                return;
            }

            // Every context first takes its own count from the facets, and only then does a second
            // full pass run the recursive roll-up.
            ForEachSubCategoryContext(c => c.UpdateResultCount(categories));
            ForEachSubCategoryContext(c => c.UpdateResultsCountWithSubcategoriesRecursive());

            UpdateUncategorizedResultCount(totalCount);
            // The root has no facet of its own, so it is zeroed before its roll-up computes its
            // count from the subcategories.
            CategoryViewModel.ResultsCount = 0;
            UpdateResultsCountWithSubcategoriesRecursive();
        }

        public void ForEachSubCategoryContext(Action<CategoryContextViewModel> contextAction)
        {
            foreach (var context in SubCategoriesContext)
            {
                contextAction(context.Value);
            }
        }

        public void CreateSubcategoryContext(IEnumerable<CategoryValue> categoryValues)
        {
            // Clears the old contexts first. Uncategorized is always appended, so even an empty
            // input yields one subcategory.
            SubCategoriesContext.Clear();
            var categoryViewModels = categoryValues
                .Concat(new[] { CategoryValue.Uncategorized })
                .ToArray()
                .Select(Factory.CreateSubCategory)
                .ToArray();
            CreateSubCategoryContext(categoryViewModels);
            CategoryViewModel.Update(categoryViewModels);
        }

        private void CreateSubCategoryContext(IEnumerable<CategoryViewModel> subCategories)
        {
            foreach (var subCategory in subCategories)
            {
                // The child scope registers this subcategory instance, so the resolved
                // CategoryContextViewModel is built around it.
                var subCategoryContext = scope.BeginLifetimeScope(builder => builder.RegisterInstance(subCategory)).Resolve<CategoryContextViewModel>();
                // Ids must be strings or the cast throws; a repeated id overwrites the earlier
                // entry.
                SubCategoriesContext[(string)(object)subCategory.Id] = subCategoryContext;
                CreateSubCategoryContext(subCategory.SubCategories);
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected id has no context; the root's own
        /// id maps to this instance.
        /// </summary>
        public CategoryContextViewModel GetActiveContext()
        {
            var selectedCategory = CategoriesPanel.GetSelected()?.FirstOrDefault();

            if (selectedCategory == null)
            {
                return null;
            }

            if (Equals(selectedCategory.Id, CategoryViewModel.Id))
            {
                return this;
            }
            SubCategoriesContext.TryGetValue((string)(object)selectedCategory?.Id, out CategoryContextViewModel context);
            return context;
        }

        public void SaveSettings()
        {
            // Stores a depth-first list of id and expanded pairs with the root first.
            var categoryParameters = new List<CategoryParameters>();
            categoryParameters.Add(new CategoryParameters { Id = CategoryViewModel.Id.ToString(), IsExpanded = CategoryViewModel.IsExpanded });
            AddSubCategoriesSettingsToList(categoryParameters, CategoryViewModel.SubCategories);
            OptionsManager.SaveCategoriesSettings(SearchSource.UniqueId, new CategoriesSettings(categoryParameters));
        }

        private void AddSubCategoriesSettingsToList(List<CategoryParameters> categoryParameters, IEnumerable<CategoryViewModel> subCategories)
        {
            foreach (var subCategory in subCategories)
            {
                categoryParameters.Add(new CategoryParameters { Id = subCategory.Id.ToString(), IsExpanded = subCategory.IsExpanded });
                AddSubCategoriesSettingsToList(categoryParameters, subCategory.SubCategories);
            }
        }

        public void LoadSettings()
        {
            var settings = OptionsManager.LoadCategoriesSettings(SearchSource.UniqueId);
            var isExpanded = GetIsExpandedForCategory(settings, CategoryViewModel.Id.ToString());
            // A category with no saved entry keeps its current expanded state.
            if (isExpanded != null)
            {
                CategoryViewModel.IsExpanded = (bool)isExpanded;
            }
            SetExpandedCAtegories(settings, CategoryViewModel.SubCategories);
        }

        private void SetExpandedCAtegories(CategoriesSettings settings, IEnumerable<CategoryViewModel> subCategories)
        {
            foreach (var subCategory in subCategories)
            {
                var isExpanded = GetIsExpandedForCategory(settings, subCategory.Id.ToString());
                if (isExpanded != null)
                {
                    subCategory.IsExpanded = (bool)isExpanded;
                }
                SetExpandedCAtegories(settings, subCategory.SubCategories);
            }
        }

        private bool? GetIsExpandedForCategory(CategoriesSettings settings, string key)
        {
            if (settings == null || settings.CategorySettingsList == null)
            {
                return null;
            }
            // Ids match exactly and case-sensitively, and the first match wins; returns null when
            // there are no settings or the id is not found.
            return settings.CategorySettingsList.FirstOrDefault(setting => string.Equals(setting.Id, key))?.IsExpanded;
        }
    }
}
