/*
 * Builds the "find similar" filter panel for one component and turns the user's choices into
 * search filter groups. On construction it creates a category filter, then loads the facet groups
 * offered by the applied category's search source. From those facets it builds property filters
 * (category, name, description, revision state), the footprint model filter and technical
 * parameter filters. Changing the selected category reruns the load; a version counter discards
 * results from superseded runs, and a pending-run counter makes settings saving skip while any
 * load is still in flight. A selection change on any subscribed filter clears IsApplied, and the
 * apply command sets it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Common.Wpf.Models;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;
using Melnotro.Edp.ComponentSearch.View.Utils;
using TryFinally = Melnotro.Edp.Search.Common.Interfaces.Utils.TryFinally;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public class FindSimilarComponentsViewModel : ViewModelBase, IFindSimilarComponentsViewModel
    {
        private bool isApplied;
        private ICommand applyCommand;
        private readonly SearchSourcesViewModel searchSourcesViewModel;
        private readonly ComponentSearchFeatureSupportViewModel featureSupportViewModel;
        private readonly Action<FindSimilarComponentsViewModel> applyAction;
        private Dictionary<string, FilterGroup> availableFacetGroupsById;

        private bool isModelsFilterAvailable;
        private bool isShowMoreTechnicalFilters;
        private List<ISearchAccuracyFilter> modelFilters;
        private List<ISearchAccuracyFilter> propertiesFilters;
        private List<ParameterFilterViewModel> showMoreModeTechnicalFilters;
        private bool isBusy;
        private bool technicalFiltersAreUnavailable;
        private List<ParameterFilterViewModel> showLessModeTechnicalFilters;
        /// <summary>
        /// Number of InitFilters runs that have started and not yet reached their decrement;
        /// SaveFiltersSettings does nothing while this is above zero.
        /// </summary>
        private long filtersInitializationTasksCount = 0;
        /// <summary>
        /// Incremented by each InitFilters run; only the latest run applies its results.
        /// </summary>
        private int filtersInitializationVersion;

        /// <summary>
        /// Created lazily on first access and then reused. The caller's action runs before
        /// IsApplied is set, so inside the callback IsApplied still holds its previous value.
        /// </summary>
        public ICommand ApplyCommand => applyCommand ?? (applyCommand = new SimpleCommand(() =>
        {
            applyAction?.Invoke(this);
            IsApplied = true;
        }));

        public bool IsApplied
        {
            get => isApplied;
            set => Set(ref isApplied, value);
        }

        /// <summary>
        /// Saves the current accuracies first, then collects groups in a fixed order: technical,
        /// footprint, name, revision state, description, category. Only filters whose accuracy is
        /// not Nothing are included, and each included one is tracked in analytics.
        /// </summary>
        public List<FilterGroup> GetAppliedFilters()
        {
            SaveFiltersSettings();

            var appliedFilters = new List<FilterGroup>();

            // Null until the first InitTechnicalFilters run completes, so an early call yields no
            // technical groups.
            if (showMoreModeTechnicalFilters != null)
            {
                foreach (var filter in showMoreModeTechnicalFilters.Where(x => x.SearchAccuracy != SearchAccuracy.Nothing))
                {
                    appliedFilters.Add(ConvertToFilterGroup(filter));
                    ComponentSearchAnalytics.TrackFindSimilarAppliedFilter(filter.DisplayName, filter.SearchAccuracy);
                }
            }

            if (FootPrintFilter != null && FootPrintFilter.SearchAccuracy != SearchAccuracy.Nothing)
            {
                appliedFilters.Add(CreateFootprintGroup());
                ComponentSearchAnalytics.TrackFindSimilarAppliedFilter(FootPrintFilter.DisplayName, FootPrintFilter.SearchAccuracy);
            }

            if (NameFilter != null && NameFilter.SearchAccuracy != SearchAccuracy.Nothing)
            {
                appliedFilters.Add(FilterGroupBuilder.BuildTextFilterGroup(NameFilter));
                ComponentSearchAnalytics.TrackFindSimilarAppliedFilter(NameFilter.DisplayName, NameFilter.SearchAccuracy);
            }

            if (RevisionStateFilter != null && RevisionStateFilter.SearchAccuracy != SearchAccuracy.Nothing)
            {
                appliedFilters.Add(ConvertToFilterGroup(RevisionStateFilter));
                ComponentSearchAnalytics.TrackFindSimilarAppliedFilter(RevisionStateFilter.DisplayName, RevisionStateFilter.SearchAccuracy);
            }

            if (DescriptionFilter != null && DescriptionFilter.SearchAccuracy != SearchAccuracy.Nothing)
            {
                appliedFilters.Add(FilterGroupBuilder.BuildTextFilterGroup(DescriptionFilter));
                ComponentSearchAnalytics.TrackFindSimilarAppliedFilter(DescriptionFilter.DisplayName, DescriptionFilter.SearchAccuracy);
            }

            // Only Different adds a category group here, and only if a technical filter with the
            // ComponentType display name exists. With Same, the category instead scopes the search
            // source through GetAppliedCategory.
            if (CategoryFilterViewModel.SearchAccuracy == SearchAccuracy.Different)
            {
                var categoryParameterName = ParameterUtils.GetDisplayName("ComponentType");
                var categoryParameterFilter = showMoreModeTechnicalFilters?.FirstOrDefault(x => x.Name == categoryParameterName);
                if (categoryParameterFilter != null)
                {
                    appliedFilters.Add(CreateCategoryFilterGroup(categoryParameterFilter));
                }
            }

            // Category usage is tracked on every call; when no category is selected a fixed
            // placeholder text is sent instead.
            ComponentSearchAnalytics.TrackFindSimilarAppliedCategory((CategoryFilterViewModel.SelectedCategory as FilterValueViewModel)?.DisplayValue ?? "category is not selected",
                                                                     CategoryFilterViewModel.SearchAccuracy);

            return appliedFilters;
        }

        /// <summary>
        /// Takes id, name, hrid and relevance from the single-value group built for the
        /// ComponentType parameter. Its values are replaced by one EqualsTo value made from the
        /// selected category's id and value, and the descriptor is reset to Default.
        /// </summary>
        private FilterGroup CreateCategoryFilterGroup(ParameterFilterViewModel categoryParameterFilter)
        {
            var filterGroup = FilterGroupBuilder.BuildSingleValueFilterGroup(categoryParameterFilter, categoryParameterFilter.FilterGroup, EqualityCondition.EqualsTo);

            var category = (ParameterFilterValue)CategoryFilterViewModel.SelectedCategory.Value;
            var filterGroupValues = new[] { new ParameterFilterValue(category.Id, category.Value, EqualityCondition.EqualsTo) };
            filterGroup = new FilterGroup(filterGroup.Id, filterGroup.Name, filterGroup.Hrid, filterGroup.IsMostRelevant, filterGroupValues, ValueDescriptor.Default);

            return filterGroup;
        }

        /// <summary>
        /// The footprint group's id and name depend on the origin source type of the applied search
        /// source, and its hrid repeats the name. Same maps to Is and every other accuracy to
        /// EqualsTo. The footprint text serves as both id and value of the single group value.
        /// </summary>
        private FilterGroup CreateFootprintGroup()
        {
            var (footPrintFilterId, footPrintFilterName) = FootprintHelper.GetFootprintGroupData(GetAppliedSearchSource().OriginSourceType);
            var footPrintFilterHrid = footPrintFilterName;
            var footPrintEqualityCondition = FootPrintFilter.SearchAccuracy == SearchAccuracy.Same ? EqualityCondition.Is : EqualityCondition.EqualsTo;
            var footPrintFilterGroupValues = new[]
            {
                new ParameterFilterValue(FootPrintFilter.ValueText, FootPrintFilter.ValueText, footPrintEqualityCondition)
            };

            return new FilterGroup(footPrintFilterId, footPrintFilterName, footPrintFilterHrid, false, footPrintFilterGroupValues, ValueDescriptor.Text);
        }

        public List<string> ColumnsToShowInResults { get; set; }

        /// <summary>
        /// Starts at 10 and only ever grows. InitTechnicalFilters raises it to the number of
        /// applied technical filters, and the larger value persists for later runs.
        /// </summary>
        private int ShowLessModeCount { get; set; } = 10;

        /// <summary>
        /// Fields are assigned before Init because Init reads them. Init is async void, so the
        /// constructor returns before filters finish loading; only CategoryFilterViewModel is set
        /// before its first await.
        /// </summary>
        public FindSimilarComponentsViewModel(ComponentViewModel component,
                                              ComponentSearchFeatureSupportViewModel featureSupportViewModel,
                                              SearchSourcesViewModel searchSourcesViewModel,
                                              Action<FindSimilarComponentsViewModel> applyAction,
                                              List<string> columnsToShowInResults)
        {
            this.searchSourcesViewModel = searchSourcesViewModel;
            this.featureSupportViewModel = featureSupportViewModel;
            this.applyAction = applyAction;
            ColumnsToShowInResults = columnsToShowInResults;
            ComponentViewModel = component;
            Init();
        }

        public CategoryFilterViewModel CategoryFilterViewModel { get; set; }

        public ComponentViewModel ComponentViewModel { get; }

        public TextFilterViewModel DescriptionFilter { get; set; }

        public TextFilterViewModel FootPrintFilter { get; set; }

        public ParameterFilterViewModel RevisionStateFilter { get; set; }

        public TextFilterViewModel NameFilter { get; set; }

        public bool IsModelsFilterAvailable
        {
            get => isModelsFilterAvailable;
            set => Set(ref isModelsFilterAvailable, value);
        }

        public bool IsShowMoreTechnicalFilters
        {
            get => isShowMoreTechnicalFilters;
            set => SetAndNotifyChangedProperties(ref isShowMoreTechnicalFilters, value, nameof(IsShowMoreTechnicalFilters), nameof(VisibleTechnicalFilters));
        }

        /// <summary>
        /// False while busy or before technical filters exist. Otherwise true only when the short
        /// list holds fewer filters than the full list.
        /// </summary>
        public bool IsShowMoreParametersAvailable => !IsBusy && showLessModeTechnicalFilters != null &&
            showLessModeTechnicalFilters.Count < showMoreModeTechnicalFilters.Count;

        public List<ISearchAccuracyFilter> ModelFilters
        {
            get => modelFilters;
            set => Set(ref modelFilters, value);
        }

        public List<ISearchAccuracyFilter> PropertiesFilters
        {
            get => propertiesFilters;
            private set => Set(ref propertiesFilters, value);
        }

        /// <summary>
        /// Null until the first technical filter build; setting IsShowMoreTechnicalFilters raises
        /// the change for this property too.
        /// </summary>
        public IEnumerable<ParameterFilterViewModel> VisibleTechnicalFilters
            => IsShowMoreTechnicalFilters ? showMoreModeTechnicalFilters : showLessModeTechnicalFilters;

        public bool IsBusy
        {
            get => isBusy;
            set => Set(ref isBusy, value);
        }

        public bool TechnicalFiltersAreUnavailable
        {
            get => technicalFiltersAreUnavailable;
            set => Set(ref technicalFiltersAreUnavailable, value);
        }

        /// <summary>
        /// Skips entirely while a load is pending, since the filter lists may be mid-rebuild or
        /// still null. Otherwise each filter's accuracy is recorded under the component's own
        /// CategoryId, not the selected category, and then all settings are persisted in one save.
        /// </summary>
        private void SaveFiltersSettings()
        {
            var tasksCount = Interlocked.Read(ref filtersInitializationTasksCount);
            if (tasksCount > 0)
            {
                return;
            }

            propertiesFilters.ForEach(filter => FindSimilarSettings.ChangeFilterSettings(filter, ComponentViewModel.CategoryId));
            showMoreModeTechnicalFilters.ForEach(filter => FindSimilarSettings.ChangeFilterSettings(filter, ComponentViewModel.CategoryId));
            modelFilters.ForEach(filter => FindSimilarSettings.ChangeFilterSettings(filter, ComponentViewModel.CategoryId));

            FindSimilarSettings.Save();
        }

        /// <summary>
        /// Category handlers are attached only after the first load finishes. A category change
        /// during that load therefore neither triggers a reload nor clears IsApplied.
        /// </summary>
        private async void Init()
        {
            CategoryFilterViewModel = FilterViewModelFactory.CreateCategoryFilter(ComponentViewModel, searchSourcesViewModel);
            await InitFilters();
            CategoryFilterViewModel.PropertyChanged += CategoryFilterViewModel_PropertyChanged;
            CategoryFilterViewModel.SelectionChanged += Filter_SelectionChanged;
        }

        private void CategoryFilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CategoryFilterViewModel.SelectedCategory))
            {
                // The newly selected category's server context is requested before the reload
                // below resolves its search source.
                ChangeCategoryContext(CategoryFilterViewModel.SelectedCategory);
                InitFilters().ConfigureAwait(false);
            }
        }

        private void ChangeCategoryContext(CategoryViewModel selectedCategory)
        {
            searchSourcesViewModel.GetSourceContext(selectedCategory.UniqueServerId);
        }

        /// <summary>
        /// Each run takes a new version number. Results are applied only if no newer run started
        /// while facets were loading, and this is checked again after the footprint await. Example:
        /// run 1 gets version 1, the user changes category and run 2 gets version 2; when run 1's
        /// facets arrive, 1 != 2, so they are dropped. ConfigureAwait(true) resumes on the captured
        /// context, so the property setters below raise their changes there.
        /// </summary>
        private async Task InitFilters()
        {
            Interlocked.Increment(ref filtersInitializationTasksCount);
            var version = Interlocked.Increment(ref filtersInitializationVersion);
            using (new TryFinally(() => IsBusy = true, () => IsBusy = false))
            {
                var availableFilters = await GetAvailableFilters().ConfigureAwait(true);
                if (version == filtersInitializationVersion)
                {
                    availableFacetGroupsById = availableFilters;
                    InitPropertiesFilters();
                    await InitModelFilters();
                    if (version == filtersInitializationVersion)
                    {
                        InitTechnicalFilters();
                    }
                }
            }

            Interlocked.Decrement(ref filtersInitializationTasksCount);
        }

        /// <summary>
        /// The footprint filter may be null, leaving ModelFilters empty and IsModelsFilterAvailable
        /// false. Its saved accuracy is read under the component's CategoryId and falls back to
        /// default(SearchAccuracy) when nothing is stored.
        /// </summary>
        private async Task InitModelFilters()
        {
            FootPrintFilter = await FilterViewModelFactory.CreateFootprintFilterAsync(ComponentViewModel);
            if (FootPrintFilter != null)
            {
                FootPrintFilter.SearchAccuracy =
                    FindSimilarSettings.GetParameterSearchAccuracy(FootPrintFilter.Name, ComponentViewModel.CategoryId) ?? default(SearchAccuracy);
            }

            ModelFilters = FootPrintFilter != null ? new List<ISearchAccuracyFilter> { FootPrintFilter } : new List<ISearchAccuracyFilter>();

            IsModelsFilterAvailable = ModelFilters.Any();
            ModelFilters.ForEach(x => x.SelectionChanged += Filter_SelectionChanged);
        }

        /// <summary>
        /// RevisionStateFilter is null when the lifecycle feature is unsupported and is then
        /// dropped by the null check. Saved accuracy is restored only for the text filters; the
        /// category filter and parameter-based filters keep their own initial accuracy.
        /// </summary>
        private void InitPropertiesFilters()
        {
            NameFilter = FilterViewModelFactory.CreateNameFilter(ComponentViewModel);
            RevisionStateFilter = featureSupportViewModel.LifecycleFeatureSupported
                                      ? FilterViewModelFactory.CreateRevisionStateFilter(availableFacetGroupsById, ComponentViewModel)
                                      : null;
            DescriptionFilter = FilterViewModelFactory.CreateDescriptionFilter(ComponentViewModel);

            var propertiesFilters = new ISearchAccuracyFilter[]
                {
                    CategoryFilterViewModel,
                    NameFilter,
                    DescriptionFilter,
                    RevisionStateFilter
                }.Where(x => x != null)
                .ToList();

            foreach (var filter in propertiesFilters)
            {
                if (filter != CategoryFilterViewModel && !(filter is ParameterFilterViewModel))
                {
                    filter.SearchAccuracy = FindSimilarSettings.GetParameterSearchAccuracy(filter.Name, ComponentViewModel.CategoryId)
                                            ?? default(SearchAccuracy);
                }

                filter.SelectionChanged += Filter_SelectionChanged;
            }

            PropertiesFilters = propertiesFilters;
        }

        private void Filter_SelectionChanged()
        {
            IsApplied = false;
        }

        private void InitTechnicalFilters()
        {

            // Names of property and model filters are excluded so those parameters don't appear
            // again among the technical filters.
            var propertiesFilterIds = PropertiesFilters.Select(x => x.Name);
            var modelFilterIds = ModelFilters.Select(x => x.Name);
            var notTechnicalIds = new HashSet<string>(propertiesFilterIds.Union(modelFilterIds));

            showMoreModeTechnicalFilters = FilterViewModelFactory.CreateTechnicalFilters(availableFacetGroupsById, ComponentViewModel)
                                                        .Where(parameter => !notTechnicalIds.Contains(parameter.Name))
                                                        .OrderBy(x => x, new TechnicalFiltersComparer())
                                                        .ToList();

            showMoreModeTechnicalFilters.ForEach(x => x.SelectionChanged += Filter_SelectionChanged);

            // Cleared before the notifications below so IsShowMoreParametersAvailable, which
            // requires not busy, can already evaluate to true.
            IsBusy = false;

            var filtersApplied = showMoreModeTechnicalFilters.Count(x => x.SearchAccuracy != SearchAccuracy.Nothing);
            // Keeps every applied technical filter visible in the short list. Example: 25 filters
            // with 3 applied show 10; with 14 applied they show 14.
            ShowLessModeCount = filtersApplied > ShowLessModeCount ? filtersApplied : ShowLessModeCount;
            showLessModeTechnicalFilters = showMoreModeTechnicalFilters.Take(ShowLessModeCount).ToList();

            TechnicalFiltersAreUnavailable = !showMoreModeTechnicalFilters.Any();
            RaisePropertyChanged(nameof(VisibleTechnicalFilters));
            RaisePropertyChanged(nameof(IsShowMoreParametersAvailable));
        }

        /// <summary>
        /// Returns an empty map when the source reports no filters or doesn't provide them.
        /// Category values: with no selection, null for a root category and otherwise the applied
        /// category. With a selection, null for Different and otherwise the selected category. The
        /// result is keyed by FilterGroup.Id, so a duplicate id makes ToDictionary throw.
        /// </summary>
        private async Task<Dictionary<string, FilterGroup>> GetAvailableFilters()
        {
            var category = GetAppliedCategory();
            var source = GetAppliedSearchSource();

            if (!source.HasFilters)
            {
                return new Dictionary<string, FilterGroup>();
            }

            var appliedCategoryValues = CategoryFilterViewModel.SelectedCategory == null
                ? category.IsRoot ? null : new[] { (CategoryValue)category.Value }
                : CategoryFilterViewModel.SearchAccuracy == SearchAccuracy.Different
                    ? null
                    : new[] { (CategoryValue)CategoryFilterViewModel.SelectedCategory.Value };

            var filtersProvider = source as IFiltersProvider;
            var filters = filtersProvider != null
                ? await filtersProvider.GetAvailableFiltersByCategoriesAsync(appliedCategoryValues, false)
                : SearchSourceFilters.Empty;
            return filters.FieldFilters.Values.ToDictionary(x => x.Id);
        }

        /// <summary>
        /// Same builds a single Is value and Similar a ranged group; Different builds a single
        /// EqualsTo value. Nothing throws, so callers must filter it out before converting.
        /// </summary>
        private FilterGroup ConvertToFilterGroup(ParameterFilterViewModel filter)
        {
            switch (filter.SearchAccuracy)
            {
                case SearchAccuracy.Same:
                    return FilterGroupBuilder.BuildSingleValueFilterGroup(filter, filter.FilterGroup, EqualityCondition.Is);

                case SearchAccuracy.Similar:
                    return FilterGroupBuilder.BuildRangedValueFilterGroup(filter, filter.FilterGroup);

                case SearchAccuracy.Different:
                    return FilterGroupBuilder.BuildSingleValueFilterGroup(filter, filter.FilterGroup, EqualityCondition.EqualsTo);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same with a selection returns the selected category, and Nothing or Different return the
        /// first root category scope. In any other case the result is null.
        /// </summary>
        public CategoryViewModel GetAppliedCategory()
        {
            CategoryViewModel category = null;
            if (CategoryFilterViewModel.SearchAccuracy == SearchAccuracy.Same && CategoryFilterViewModel.SelectedCategory != null)
            {
                category = CategoryFilterViewModel.SelectedCategory;
            }

            if (CategoryFilterViewModel.SearchAccuracy == SearchAccuracy.Nothing || CategoryFilterViewModel.SearchAccuracy == SearchAccuracy.Different)
            {
                category = CategoryFilterViewModel.RootCategoriesScope.FirstOrDefault();
            }

            return category;
        }

        /// <summary>
        /// Uncategorized uses the all-categories context, and any other category uses its server's
        /// context. The wrapped source may be null when no context is found.
        /// </summary>
        public ISimilarSearchSource GetAppliedSearchSource()
        {
            var category = GetAppliedCategory();

            return new SimilarComponentsSearchSource(((CategoryValue)category.Value).Equals(CategoryValue.Uncategorized)
                ? searchSourcesViewModel.GetAllCategorySearchContext()?.SearchSource
                : searchSourcesViewModel.GetSourceContext(category.UniqueServerId)?.SearchSource,
            (CategoryValue)category.Value,
            ColumnsToShowInResults);
        }
    }
}
