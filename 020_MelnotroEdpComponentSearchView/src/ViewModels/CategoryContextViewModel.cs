/*
 * Ties one category to the search context, search source and parameter filters that serve it, and
 * builds a string key per source under which filter and favorite-filter settings are loaded
 * through the options manager. The key comes from the component search view model's last FSC
 * category for supply-chain sources, from path hash and name for local libraries, and from server
 * id plus category id otherwise. Filters are fetched asynchronously only for managed sources, with
 * a loading flag set through the UI dispatcher around the request. Refresh, settings loading and
 * column-setting inheritance all go through the shared SearchContextViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Interfaces;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels;
using System.Windows;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings.Filter;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class CategoryContextViewModel : NotifyPropertyChangedBase, ICategoryContextViewModel
    {
        private readonly IEventManager eventManager;
        protected readonly CategoryViewModelFactory Factory;
        protected readonly FilterGroupViewModelFactory FiltersFactory;
        protected readonly CategoriesPanelViewModel CategoriesPanel;
        protected readonly IComponentSearchOptionsManager OptionsManager;

        public CategoryViewModel CategoryViewModel { get; }

        public ComponentSearchParameterFiltersViewModel ParameterFilters { get; }

        public SearchContextViewModel SearchContextViewModel { get; }

        public SearchRequestParameters SearchRequestParameters { get; }

        /// <summary>
        /// Pairs with UnfreezeContextUpdate; the two forward to the search context's
        /// BeginContextUpdate and EndContextUpdate.
        /// </summary>
        public void FreezeContextUpdate()
        {
            SearchContextViewModel.BeginContextUpdate();
        }

        public void UnfreezeContextUpdate()
        {
            SearchContextViewModel.EndContextUpdate();
        }

        /// <summary>
        /// Source for data searching. Can be source for all managed categories or source for some particular category on some particular server
        /// </summary>
		public ISearchSource SearchSource { get; }

        protected IUiDispatcher Dispatcher { get; }

        public CategoryContextViewModel(IUiDispatcher dispatcher, ISearchSource searchSource, IEventManager eventManager,
            CategoryViewModelFactory factory, FilterGroupViewModelFactory filtersFactory,
            CategoryViewModel categoryViewModel, SearchContextViewModel contextSearchViewModel,
            CategoriesPanelViewModel categoriesPanel, IComponentSearchOptionsManager optionsManager)
        {
            SearchContextViewModel = contextSearchViewModel;
            // The filters view model is looked up by the owning component search view model's id,
            // not created here.
            ParameterFilters = ParameterFiltersModelsFactory.GetFiltersViewModel(contextSearchViewModel.ComponentSearchViewModel.ComponentSearchViewModelId);
            CategoryViewModel = categoryViewModel;

            this.eventManager = eventManager;
            FiltersFactory = filtersFactory;

            Factory = factory;
            CategoriesPanel = categoriesPanel;

            Dispatcher = dispatcher;

            SearchSource = searchSource;

            OptionsManager = optionsManager;

            // Captured once at construction from the filters view model; stored settings are later
            // applied through this property.
            SearchRequestParameters = ParameterFilters.RequestParameters;
            ParameterFilters.SetSearchSourceType(searchSource.Type);
        }

        public bool IsManaged => SearchSource.Type == SearchSourceType.Managed;

        /// <summary>
        /// False for any source that is not an IServerSearchSource, and for a server source whose
        /// IsOffline is true.
        /// </summary>
        public bool IsOnline => (SearchSource as IServerSearchSource)?.IsOffline == false;

        public string GetCurrentSearchSourceKey()
        {
            var sourceType = SearchSource.Type;
            // The supply-chain check comes first, so such a source gets the FSC key before the
            // local-library test is reached.
            if (sourceType == SearchSourceType.SupplyChainEdpGeo)
            {
                return GetFscSearchSourceKey();
            }

            var source = SearchSource as ILocalLibrarySearchSource;
            if (source != null)
            {
                // Hash and name are joined with no separator, e.g. hash -123 and name Lib give
                // "-123Lib".
                return $"{source.Path.GetHashCode()}{source.Name}";
            }

            // Fallback for all other sources, e.g. server id S1 and category id C7 give "S1C7".
            return $"{CategoryViewModel.UniqueServerId}{CategoryViewModel.Id}";
        }

        private string GetFscSearchSourceKey()
        {
            var popupKeys = SearchContextViewModel.ComponentSearchViewModel.LastFscComponentCategory;
            // A null category is interpolated as empty, giving just "FSC_".
            return $"FSC_{popupKeys}";
        }

        public async Task<SearchSourceFilters> GetFiltersAsync()
        {
            // Non-managed sources return the empty filter set at once, without touching the
            // loading flag.
            if (!SearchSource.Type.IsManaged())
            {
                return SearchSourceFilters.Empty;
            }

            try
            {
                // The flag is set through the dispatcher because after ConfigureAwait(false) the
                // finally block may run off the UI thread; finally clears it even when the request
                // throws.
                Dispatcher.Invoke(() => ParameterFilters.IsLoading = true);

                // The root category sends null instead of a one-element category array.
                var categoryValues = CategoryViewModel.IsRoot
                    ? null
                    : new[] { (CategoryValue)CategoryViewModel.Value };

                return await ((IServerSearchSource)SearchSource).GetAvailableFiltersByCategoriesAsync(categoryValues, false).ConfigureAwait(false);
            }
            finally
            {
                Dispatcher.Invoke(() => ParameterFilters.IsLoading = false);
            }
        }

        public void LoadFilterSettings()
        {
            // In replace-generic mode stored filter settings are not loaded at all.
            if (SearchContextViewModel.ComponentSearchViewModel.Mode == ComponentsPanelMode.ReplaceGenericComponent)
            {
                return;
            }
            // For supply-chain sources the find-similar filters are restored as hidden filters,
            // stored request parameters are skipped by the check below, and favorite filters are
            // still applied.
            if (SearchSource.Type == SearchSourceType.SupplyChainEdpGeo)
            {
                RestoreSimilarSearchFilters();
            }
            var id = GetCurrentSearchSourceKey();
            var loadFiltersSettings = OptionsManager.LoadFiltersSettings(id);
            if (loadFiltersSettings != null && SearchSource.Type != SearchSourceType.SupplyChainEdpGeo)
            {
                SearchRequestParameters.Set(loadFiltersSettings.SearchRequestParameters);
            }
            var loadFavoriteFiltersSettings = OptionsManager.LoadFavoriteFiltersSettings(id);
            if (loadFavoriteFiltersSettings != null)
            {
                ParameterFilters.SetSettings(loadFavoriteFiltersSettings);
            }
        }

        public void LoadAndApplyFilterSettings()
        {
            LoadFilterSettings();
            // The task from ApplyFiltersAsync is not awaited, so this method returns before
            // filters finish applying.
            SearchContextViewModel.ApplyFiltersAsync().ConfigureAwait(false);
        }

        private void RestoreSimilarSearchFilters()
        {
            var similarView = SearchContextViewModel.ComponentSearchViewModel.CurrentFindSimilarViewModel;
            // With no find-similar view open nothing is restored and the origin component is left
            // unchanged.
            if (!Equals(similarView, null))
            {
                var similarGroup = similarView.GetAppliedFilters();
                SearchContextViewModel.SetHiddenFilters(similarGroup);
                SearchContextViewModel.ComponentSearchViewModel.SimilarSearchOriginComponent = similarView.ComponentViewModel;
            }
        }

        private bool IsSameCategory(CategoryValue first, CategoryValue second)
        {
            var firstId = (string)first.Id;
            var secondId = (string)second.Id;
            // Ids are compared case-insensitively, e.g. "Res" and "RES" count as the same
            // category.
            return firstId.ToLower() == secondId.ToLower();
        }

        public void UpdateResultCount(IEnumerable<CategoryValue> categories)
        {
            // The category tree is flattened and the first entry matching this category is taken;
            // with no match the count becomes 0.
            var category = categories.GetFlatListFromTree(c => c.SubValues).FirstOrDefault(c => IsSameCategory((CategoryValue)CategoryViewModel.Value, c));
            CategoryViewModel.ResultsCount = category?.ResultsCount ?? 0;
        }

        public void UpdateResultsCountWithSubcategoriesRecursive()
        {
            CategoryViewModel.NotifyResultsCountWithSubcategoriesRecursiveChanged();
        }

        public async Task RefreshContext()
        {
            // Managed sources drop cached filters and reset the context before results are
            // reloaded; other sources only reload.
            if (IsManaged)
            {
                ResetSearchSourceFilterCache();
                SearchContextViewModel.Reset();
            }

            await SearchContextViewModel.RefreshResults().ConfigureAwait(false);
        }

        private void ResetSearchSourceFilterCache()
        {
            // Only a cache-wrapped source holds filter caches, and only its filter part is reset.
            if (SearchSource is ServerSearchSourceCacheWrapper wrapper)
            {
                wrapper.Reset(ServerSearchSourceCacheWrapper.ResetMode.Filters);
            }
        }

        public void RaiseActiveDocumentTypeChanged()
        {
            eventManager.RaiseEvent("ActiveDocumentTypeChanged");
        }

        public void SaveGridAreaSettingsForCurrentContext(bool forceInheritColumnSettings = false)
        {
            // Settings are saved for every source, but inheritance to subcategories happens only
            // for managed ones.
            this.SearchContextViewModel.SearchResultViewModel.SaveSettings();
            if (this.IsManaged)
            {
                var currentSearchResultSettings = this.SearchContextViewModel.SearchResultViewModel.GetCurrentSearchResultSettings();
                // The context registered for this source's Guid holds the subcategory contexts; if
                // none is found nothing is inherited.
                var categoryContextViewModel = SearchContextViewModel.ComponentSearchViewModel.SearchSourcesViewModel.GetCategoryContextBySourceGuid(this.SearchSource.Guid);
                if (categoryContextViewModel == null)
                {
                    return;
                }
                // Ids of every descendant category of this one, so only subcontexts under this
                // category inherit the current columns.
                var categoryIdsList = CategoryViewModel.SubCategories.GetFlatListFromTree(c => c.SubCategories).Select(c => (object)c.Id).ToList();
                // Ids are compared as strings against each subcontext's category id; ToArray fixes
                // the set before iterating.
                foreach (var categoryContext in categoryContextViewModel.SubCategoriesContext.Select(sc => sc.Value).ToArray().Where(c => categoryIdsList.Any(id => Equals(id.ToString(), c.CategoryViewModel.Id))))
                {
                    categoryContext.SearchContextViewModel.SearchResultViewModel.InheritColumnsOptions(currentSearchResultSettings, categoryContext, forceInheritColumnSettings);
                }
            }
        }
    }
}
