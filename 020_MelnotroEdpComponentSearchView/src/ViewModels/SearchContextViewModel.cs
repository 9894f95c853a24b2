/*
 * Runs one search context of a component search panel. It builds a search request from the
 * keyword, the parameter filters and the current category, then pages results from the search
 * source through a SearchReader. Those results feed the result grid, the facet filters, the
 * breadcrumbs and a part-search teaser. Each change to the request parameters rebuilds the
 * reader's request. Later searches compare that request with the last one that produced results
 * and skip it when nothing changed. Overlapping searches share a counter, so IsLoading clears only
 * when the last one ends, and the context-menu commands act on the selected components.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings.Filter;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.ComponentSearch.View.Models;
using Melnotro.Edp.ComponentSearch.View.Properties;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.Utils.Analytics;
using Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop;
using Melnotro.Edp.ComponentSearch.View.Utils.HelperObjects;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using Melnotro.Edp.Search.Common.View;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;
using DevExpress.Mvvm.Native;
using Rt_EDesignData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using static Melnotro.Edp.ComponentSearch.View.Properties.Resources;
using TryFinally = Melnotro.Edp.Search.Common.Interfaces.Utils.TryFinally;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// View model for one search context, exposing the search, filter, timing and component
    /// commands the panel binds to.
    /// </summary>
    public class SearchContextViewModel : NotifyPropertyChangedBase
    {
        #region Fields
        private readonly ICommandSender commandSender;

        private readonly IComponentSearchOptionsManager optionsManager;
        private readonly ComponentSearchParameterFiltersViewModel parameterFilters;
        private readonly FilterGroupViewModelFactory filterFactory;
        private readonly ISelectedComponentsProvider selectedComponentsProvider;
        private readonly IEventManager eventManager;
        private readonly IUiDispatcher dispatcher;
        private readonly IBenchmarkLogger benchmarkLogger;

        private readonly SearchRequestParameters searchRequestParameters;
        private readonly SearchReader searchReader;
        private readonly SearchRequestFactory requestFactory;
        private readonly ComponentViewModelFactory componentViewModelFactory;

        /// <summary>
        /// Hands out block scopes through SuppressSearchStart.
        /// </summary>
        private readonly EventsBlocker searchBlocker;
        /// <summary>
        /// Counts the searches now running. Each search increments it at the start and decrements
        /// it in its finally block. IsLoading is cleared only when it drops back to zero, so a
        /// search that ends early does not end the loading state of one started after it.
        /// </summary>
        private int searchTasksCount;
        private bool isLoading;
        /// <summary>
        /// Kept apart from isLoading so that ResumeSearchAsync can show busy state without touching
        /// the running-search counter.
        /// </summary>
        private bool isLoadingNextPage;
        /// <summary>
        /// Facet loader taken from the first page of the latest full search.
        /// GetAvailableFilterGroups awaits it only when the source supports facet counts.
        /// </summary>
        private Lazy<Task<SearchSourceFilters?>> facetsLoader;
        /// <summary>
        /// Delay handed to the event manager when ApplyFiltersAsync is registered for
        /// ParameterFiltersChanged.
        /// </summary>
        private const int FiltersApplyDelay = 800; // ms
        #endregion
        #region SearchSourceType to TrackSearchSourceType mapping

        /// <summary>
        /// Maps unmanaged source types to analytics source types. A type with no entry here, such
        /// as Managed or Database, makes TryGetSearchSourceType return false, and that search is
        /// not tracked.
        /// </summary>
        private static readonly Dictionary<SearchSourceType, TrackSearchSourceType> searchSourceTypeMaps =
            new Dictionary<SearchSourceType, TrackSearchSourceType>
            {
                [SearchSourceType.IntegratedLibrary] = TrackSearchSourceType.IntLib,
                [SearchSourceType.SchematicLibrary] = TrackSearchSourceType.SchLib,
                [SearchSourceType.PcbLibrary] = TrackSearchSourceType.PcbLib,
                [SearchSourceType.DbLib] = TrackSearchSourceType.DBLib
            };

        #endregion
        /// <summary>
        /// Returns a disposable scope that wraps a search for analytics. Managed contexts are
        /// tracked by search mode and scope, but only while online. Offline managed contexts and
        /// unmapped unmanaged sources get TryFinally.Nothing(), so callers can still put the result
        /// in a using block whatever the context is.
        /// </summary>
        private IDisposable TrackSearch()
        {
            if (ComponentSearchViewModel.CurrentCategoryContext.IsManaged)
            {
                if (!ComponentSearchViewModel.CurrentCategoryContext.IsOnline)
                    return TryFinally.Nothing();

                return ComponentSearchAnalytics.TrackSearch(GetSearchMode(), GetSearchScope());
            }

            if (!TryGetSearchSourceType(out var type))
                return TryFinally.Nothing();

            return ComponentSearchAnalytics.TrackSearch(type);
        }
        /// <summary>
        /// Builds a fresh request only to inspect its filters. Any field filter makes the search a
        /// Facet search; for example, a request with one selected parameter value counts as Facet,
        /// while a keyword-only request counts as Text.
        /// </summary>
        private SearchMode GetSearchMode()
        {
            var filters = requestFactory.Create().Filters;

            if (filters.FieldFilters.Any())
                return SearchMode.Facet;
            else
                return SearchMode.Text;
        }
        /// <summary>
        /// The "all" category counts as scope All, and any other category counts as Category.
        /// </summary>
        private SearchScope GetSearchScope()
        {
            if (ComponentSearchViewModel.CurrentCategoryContext.CategoryViewModel.IsAllCategory)
                return SearchScope.All;

            return SearchScope.Category;
        }
        /// <summary>
        /// Looks up the current context's source type in searchSourceTypeMaps. For example, DbLib
        /// maps to TrackSearchSourceType.DBLib, while a type with no entry returns false and leaves
        /// type at its default.
        /// </summary>
        private bool TryGetSearchSourceType(out TrackSearchSourceType type)
        {
            var searchSource = ComponentSearchViewModel.CurrentCategoryContext.SearchSource.Type;

            return searchSourceTypeMaps.TryGetValue(searchSource, out type);
        }
        #region Constructor
        /// <summary>
        /// Wires the collaborators, subscriptions and commands. The subscriptions made here on
        /// searchRequestParameters, searchReader, the event manager and the selection provider are
        /// the ones UnregisterEventHandlers removes.
        /// </summary>
        public SearchContextViewModel(ISearchSource searchSource, IComponentSearchOptionsManager optionsManager,
            SearchResultViewModel searchResultViewModel, ComponentDetailsViewModel componentDetailsViewModel,
            ComponentSearchViewModel componentSearchViewModel, FilterGroupViewModelFactory filterFactory,
            CategoriesPanelViewModel categoriesPanel, ISelectedComponentsProvider selectedComponentsProvider,
            ICommandSender commandSender, IEventManager eventManager, IUiDispatcher dispatcher,
            IBenchmarkLogger benchmarkLogger, BreadcrumpsViewModel breadcrumpPanelViewModel)
        {
            SearchResultViewModel = searchResultViewModel;
            ComponentDetailsViewModel = componentDetailsViewModel;
            ComponentSearchViewModel = componentSearchViewModel;
            searchBlocker = new EventsBlocker();
            this.commandSender = commandSender;
            SearchSource = searchSource;
            this.optionsManager = optionsManager;
            // The filter view model is fetched from a factory keyed by the owning panel's id. Its
            // RequestParameters become searchRequestParameters, so the filters and the request
            // share one parameter object.
            parameterFilters =
                ParameterFiltersModelsFactory.GetFiltersViewModel(componentSearchViewModel.ComponentSearchViewModelId);

            this.filterFactory = filterFactory;
            this.selectedComponentsProvider = selectedComponentsProvider;
            this.eventManager = eventManager;
            this.dispatcher = dispatcher;
            this.benchmarkLogger = benchmarkLogger;
            BreadcrumpsViewModel = breadcrumpPanelViewModel;
            searchRequestParameters = parameterFilters.RequestParameters;
            // Every property change on the shared parameters rebuilds the reader's request.
            searchRequestParameters.PropertyChanged += SearchRequestParametersPropertyChanged;

            // The reader holds the current request and the paging state. All page loads below go
            // through it.
            searchReader = new SearchReader(searchSource, benchmarkLogger, dispatcher);

            componentViewModelFactory =
                new ComponentViewModelFactory(commandSender, this, ComponentSearchViewModel, ComponentDetailsViewModel);
            // The factory reads this context, the categories panel and the shared parameters each
            // time Create is called.
            requestFactory = new SearchRequestFactory(this, categoriesPanel, searchRequestParameters);

            searchReader.FiltersApplied += SearchReader_FiltersApplied;
            searchReader.PageLoaded += SearchReader_PageLoaded;

            // Resume needs IsSearchEnabled (not loading and the reader can continue) and no
            // next-page load already running.
            ResumeSearchCommand = new AsyncCommand(ResumeSearchAsync, () => IsSearchEnabled && !IsLoadingNextPage) { ContinueOnCallerContext = true }
                .WithReporting(nameof(ResumeSearchCommand), this);
            // A new keyword search cannot start while a full search is loading.
            StartSearchCommand = new AsyncCommand<string>(SearchAsync, _ => !IsLoading)
                .WithReporting(nameof(StartSearchCommand), this);

            // Stop is only enabled while a full search is loading.
            StopSearchCommand = new SimpleCommand(StopSearch, () => IsLoading);
            ResetAllFiltersCommand = new SimpleCommand(ResetAllFilters);

            PlaceCommand = new SimpleCommand(PlaceCommandExecute, CanExecutePlaceCommand);
            CreateOrEditPclCommand = new SimpleCommand(CreateOrEditPclCommandExecute, CanExecuteCreateOrEditPclCommand);
            ShowItemHistoryCommand = new SimpleCommand(ShowItemHistoryCommandExecute, CanExecuteShowItemHistoryCommand);
            EditCommand = new SimpleCommand(EditCommandExecute, CanExecuteEditCommand);
            ShowWithVaultExplorerCommand = new SimpleCommand(ShowWithVaultExplorerCommandExecute,
                CanExecuteShowWithVaultExplorerCommand);

            // A document-type change only refreshes the selected components' command states. A
            // filter change runs ApplyFiltersAsync, registered with FiltersApplyDelay.
            eventManager.RegisterEventHandler("ActiveDocumentTypeChanged", ActiveDocumentTypeChanged);
            eventManager.RegisterEventHandlerDelayed("ParameterFiltersChanged", ApplyFiltersAsync, FiltersApplyDelay);
            selectedComponentsProvider.SelectionChanged += SelectedComponents_CollectionChanged;
            PartSearchTeaser = new PartSearchTeaserViewModel();

            CreateComponentCommand = new SimpleCommand(CreateComponent, CanCreateComponent);
            CloneComponentCommand = new SimpleCommand(CloneComponentCommandExecute, CanExecuteCloneComponentCommand);
            ChangeComponentTypeCommand = new SimpleCommand(ChangeComponentType, CanChangeComponentType);
            DownloadComponentsCommand = new SimpleCommand(DownloadComponentsCommandExecute, CanDownloadComponentsCommand);
            InheritColumnSettingsCommand = new SimpleCommand(InheritColumnSettingsCommandExecute);
            DeleteComponentCommand = new SimpleCommand(DeleteComponent, CanDeleteComponent);
        }
        #endregion Constructor

        /// <summary>
        /// Runs when the reader reports that a request was applied. It refreshes the keyword,
        /// filter and similar-search breadcrumbs and copies the server search time. Only field
        /// filters whose id appears in the visible ParameterFilters get a filter crumb; any other
        /// field filter in the request gets none.
        /// </summary>
        private void SearchReader_FiltersApplied(SearchRequest request)
        {
            // A HashSet keeps the id check constant-time for each request filter.
            var filtersIds = new HashSet<string>(searchRequestParameters.ParameterFilters.Select(x => x.Id));
            var requestFilters = request.Filters.FieldFilters.Where(x => filtersIds.Contains(x.Id));

            BreadcrumpsViewModel.UpdateKeywordCrump(request.Keyword);
            BreadcrumpsViewModel.UpdateFilterCrumps(requestFilters);
            BreadcrumpsViewModel.UpdateSimilarSearchCrump(ComponentSearch.SimilarSearchOriginComponent);

            ServerSearchTimeElapsed = searchReader.SearchTimeElapsed;
        }
        private void SearchReader_PageLoaded()
        {
            ServerPageLoadTimeElapsed = searchReader.PageLoadTimeElapsed;
        }
        /// <summary>
        /// After this rebuild the reader's request can differ from lastResultsRequest. That
        /// difference is what IsFiltersApplied checks before a new search runs.
        /// </summary>
        private void SearchRequestParametersPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var request = requestFactory.Create();
            searchReader.SetRequest(request);
        }
        /// <summary>
        /// Searches without taking a new keyword; filter application, context updates and
        /// RefreshResults use it. It returns at once when the reader's request equals the one that
        /// produced the current results. An empty reader request is first rebuilt from the current
        /// parameters. After the search, the part-search teaser gets the keyword plus the selected
        /// filter values.
        /// </summary>
        public async Task SearchAsync()
        {
            if (IsFiltersApplied)
                return;

            ResetElapsedTimeValues();

            if (searchReader.Request.IsEmpty)
            {
                var request = requestFactory.Create();
                searchReader.SetRequest(request);
            }

            await SearchInternalAsync().ConfigureAwait(true);
            TryGetInfoFromPartSearch(GetSearchTextToPartSearchInfo());
        }
        /// <summary>
        /// Cancels the source stored by the latest full search. ResumeSearchAsync reads the same
        /// token, so a next-page load is stopped too.
        /// </summary>
        public void StopSearch()
        {
            searchCancellation.Cancel();
        }
        /// <summary>
        /// Detaches every handler the constructor attached and empties the shared selection list.
        /// </summary>
        public void UnregisterEventHandlers()
        {
            searchRequestParameters.PropertyChanged -= SearchRequestParametersPropertyChanged;
            selectedComponentsProvider.SelectionChanged -= SelectedComponents_CollectionChanged;
            searchReader.FiltersApplied -= SearchReader_FiltersApplied;
            searchReader.PageLoaded -= SearchReader_PageLoaded;
            eventManager.UnregisterEventHandler("ActiveDocumentTypeChanged", ActiveDocumentTypeChanged);
            eventManager.UnregisterEventHandler("ParameterFiltersChanged", ApplyFiltersAsync);

            selectedComponentsProvider.SelectedComponents.Clear();
        }
        /// <summary>
        /// Returns a completed task to fit the event manager's async handler shape.
        /// </summary>
        private Task ActiveDocumentTypeChanged()
        {
            RaiseSelectedCommandsStateChanged();
            return Task.FromResult(0);
        }
        /// <summary>
        /// Selected components are initialized before the two headers are raised, because both
        /// headers read SingleSelected.
        /// </summary>
        private void SelectedComponents_CollectionChanged(object sender, EventArgs e)
        {
            foreach (var component in selectedComponentsProvider.GetSelectedComponents())
                component.EnsureInitialized();

            RaisePropertyChanged("PlaceCommandHeader");
            RaisePropertyChanged("NavigateToHeader");
        }

        #region Filters
        /// <summary>
        /// Static, so one block declared through any instance stops filter analytics in every
        /// instance while it lasts.
        /// </summary>
        private static readonly EventsBlocker FilterChangesBlocker = new EventsBlocker();

        /// <summary>
        /// While the returned scope is held, ApplyFiltersAsync still applies filters but sends no
        /// filter analytics.
        /// </summary>
        public IDisposable SuppressFilterChangesTracking()
        {
            return FilterChangesBlocker.DeclareBlock();
        }

        /// <summary>
        /// A real change starts a facet update without awaiting it. UpdateFacetsIfNeeded itself
        /// decides whether the filters are visible and stale.
        /// </summary>
        public bool FiltersExpanded
        {
            get => filtersExpanded;
            set
            {
                if (SetFiltersExpandedValue(value))
                    UpdateFacetsIfNeeded(false).FireAndForget();
            }
        }
        /// <summary>
        /// Sets the field and raises the notification but, unlike the property setter, starts no
        /// facet update. Returns whether the value changed.
        /// </summary>
        internal bool SetFiltersExpandedValue(bool value) => Set(ref filtersExpanded, value, nameof(FiltersExpanded));
        /// <summary>
        /// False when no filter view model is present.
        /// </summary>
        public bool AnySelectedFilters => parameterFilters?.HasSelected ?? false;
        /// <summary>
        /// Popup counterpart of FiltersExpanded, which FiltersAreVisible reads in compact mode. It
        /// also triggers a facet update through SetAndRun.
        /// </summary>
        public bool FiltersPopupExpanded
        {
            get => filtersPopupExpanded;
            set => SetAndRun(ref filtersPopupExpanded, value,
                     () => UpdateFacetsIfNeeded(false).FireAndForget());
        }
        /// <summary>
        /// Visibility depends on the layout. In compact mode only the popup counts; otherwise only
        /// the expanded panel counts. So in compact mode with the popup closed this is false even
        /// if FiltersExpanded is true.
        /// </summary>
        private bool FiltersAreVisible => !ComponentSearchViewModel.InCompactMode && FiltersExpanded || ComponentSearchViewModel.InCompactMode && FiltersPopupExpanded;

        #endregion Filters

        public bool ShowFilters => true;

        public BreadcrumpsViewModel BreadcrumpsViewModel { get; }
        public SearchResultViewModel SearchResultViewModel { get; }
        public ComponentDetailsViewModel ComponentDetailsViewModel { get; }
        public PartSearchTeaserViewModel PartSearchTeaser { get; }
        public TextValueFilterViewModel SearchKeywordFilter => ComponentSearchViewModel.SearchBoxViewModel.SearchKeywordFilter;
        /// <summary>
        /// Requires being online and at least one part request command.
        /// </summary>
        public bool HasAvailablePartRequestWorkFlow => IsOnline && ComponentSearchViewModel.PartRequestCommands.Any();
        public bool SinglePartRequestWorkFlowAvailable => ComponentSearchViewModel.PartRequestCommands.Count == 1;


        /// <summary>
        /// Null unless exactly one part request workflow is available while online. In that case it
        /// returns that workflow's command.
        /// </summary>
        public ICommand SinglePartRequestCommand
        {
            get
            {
                if (!HasAvailablePartRequestWorkFlow || !SinglePartRequestWorkFlowAvailable)
                    return null;

                return ComponentSearchViewModel.PartRequestCommands.First().Command;
            }
        }
        /// <summary>
        /// Reads and writes the keyword held by the shared request parameters, which the request
        /// factory uses.
        /// </summary>
        public string Keyword
        {
            get => searchRequestParameters.Keyword;
            set { searchRequestParameters.Keyword = value; }
        }

        #region Search

        /// <summary>
        /// Starts with a live source so that StopSearch has something to cancel before any search.
        /// Each full search replaces it.
        /// </summary>
        private CancellationTokenSource searchCancellation = new CancellationTokenSource();

        /// <summary>
        /// Keyword search started by the user. It saves the grid settings, stores the keyword for
        /// the request, the teaser and the search box filter, and then searches. Unlike
        /// SearchAsync() it does not skip when the request matches the last results. Its UX
        /// benchmark writes TotalSearchTimeElapsed.
        /// </summary>
        public async Task SearchAsync(string text)
        {
            ComponentSearchViewModel.CurrentCategoryContext.SaveGridAreaSettingsForCurrentContext();
            Keyword = text;
            PartSearchTeaser.SearchString = text;

            using (CreateUxBenchmark("Search", elapsed => TotalSearchTimeElapsed = elapsed))
            {
                ResetElapsedTimeValues();

                SearchKeywordFilter.Text = text;

                await SearchInternalAsync().ConfigureAwait(true);
                TryGetInfoFromPartSearch(GetSearchTextToPartSearchInfo());
            }
        }
        /// <summary>
        /// Builds the text sent to the part-search teaser: the keyword plus the values of the
        /// selected parameter filters. For example, keyword "10k" with selected values "0603" and
        /// "1%" gives "10k 0603 1%". Values that are not ParameterFilterValue join as empty
        /// strings. Any exception falls back to the keyword alone.
        /// </summary>
        private string GetSearchTextToPartSearchInfo()
        {
            try
            {
                var searchText = string.Join(" ", parameterFilters.Groups
                                    .SelectMany(g => g.Values)
                                    .Where(value => value.IsSelected)
                                    .Select(value => (value.Value as ParameterFilterValue)?.Value));

                return string.Join(" ", Keyword, searchText);
            }
            catch (Exception)
            {
                return Keyword;
            }
        }

        /// <summary>
        /// Clears the reader, the search box and the grid state. It also forgets lastResultsRequest
        /// so that the next SearchAsync is not skipped as already applied.
        /// </summary>
        public void Reset()
        {
            searchReader.Reset();
            ComponentSearchViewModel.SearchBoxViewModel.SearchText = string.Empty;

            SearchResultViewModel.ResetState();
            lastResultsRequest = default;
        }

        public long? TotalFound => searchReader.TotalFound;
        /// <summary>
        /// Enabled only when no full search is loading and the reader reports that more pages can
        /// be fetched.
        /// </summary>
        public bool IsSearchEnabled => !IsLoading && searchReader.CanResumeSearch;
        private string fixedAreaHeader;
        public string FixedAreaHeader { get => fixedAreaHeader; set => Set(ref fixedAreaHeader, value); }
        private string resultsAreaHeader;
        public string ResultsAreaHeader { get => resultsAreaHeader; set => Set(ref resultsAreaHeader, value); }
        private bool isFixedRowsHeadersVisible;
        public bool IsFixedRowsHeadersVisible { get => isFixedRowsHeadersVisible; set => Set(ref isFixedRowsHeadersVisible, value); }
        /// <summary>
        /// Empty-result content is hidden while loading and in find-similar mode.
        /// </summary>
        public bool CanShowEmptyContent => !IsLoading && !IsFindSimilarSearchMode;

        /// <summary>
        /// Runs a full first-page search. It marks the context as loading, swaps in a new
        /// cancellation source, saves the grid settings and records the keyword in the search
        /// history. Next it clears the grid and the filter modification marks, loads generics when
        /// the panel allows, and fetches one page sized to the visible rows. The page replaces the
        /// results, then the restored or first component is selected. Cancellation ends the search
        /// quietly.
        /// </summary>
        internal async Task SearchInternalAsync()
        {
            using (new Benchmark(benchmarkLogger, "SearchInternal"))
            using (TrackSearch())
            {
                try
                {
                    IsLoading = true;
                    // Incremented only after IsLoading is set, and matched by the decrement in
                    // finally.
                    Interlocked.Increment(ref searchTasksCount);
                    var cancellation = new CancellationTokenSource();
                    // StopSearch now cancels this search. Earlier searches keep the tokens they
                    // already hold.
                    searchCancellation = cancellation;
                    // CancellationRequested subscribers run when this search's token is cancelled.
                    if (CancellationRequested != null)
                        cancellation.Token.Register(CancellationRequested);
                    // Saves the grid settings before ResetState clears the grid below.
                    SearchResultViewModel.SaveSettings();

                    ErrorMessage = null;
                    SearchHistoryService.GetSearchHistoryService(SearchModuleType.ComponentSearch)
                        .AddSearchStringToTheHistory(searchRequestParameters.Keyword);

                    SearchResultViewModel.ResetState();

                    parameterFilters.ClearModified();
                    ComponentSearchViewModel?.RaiseGenericPanelNotifications();

                    if (ComponentSearchViewModel?.GenericPanelVisibilityConditionsAreMet() ?? false)
                    {
                        await ComponentSearchViewModel.LoadGenerics();
                    }

                    var pageSize = MeasurePageSize();

                    var page = await searchReader.GetPageAsync(pageSize, cancellation.Token);
                    // If StopSearch ran while the page was loading, the page is discarded here and
                    // the empty catch ends the search.
                    cancellation.Token.ThrowIfCancellationRequested();

                    // Must run before lastResultsRequest is overwritten below, because it compares
                    // the old request with the new one.
                    CheckFacetsInvalidated(lastResultsRequest, page.Request);
                    SetPageResult(page, true);
                    ProcessSearchResultErrors(page);

                    lastResultsRequest = page.Request;

                    // Without a selector this yields the restored selection if there is one,
                    // otherwise the first found component.
                    var itemsToHighlight = GetSpecificOrFirstComponent();

                    HighlightFoundItems(itemsToHighlight);

                    // In similar-search mode, grid rows whose Guid matches a top fixed item are
                    // taken out of the results.
                    if (IsFindSimilarSearchMode)
                    {
                        RemoveTopFixedFromResults();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Only the last search to finish clears IsLoading and reports the panel as
                    // ready. For example, with two overlapping searches the count goes 2 → 1 when
                    // the first ends, so loading stays on until the second ends.
                    if (Interlocked.Decrement(ref searchTasksCount) == 0)
                    {
                        IsLoading = false;

                        PanelStartupPerformanceTracker.TrackPanelIsReadyToUse();
                    }
                }
            }
        }

        /// <summary>
        /// Request that produced the results now shown. IsFiltersApplied and CheckFacetsInvalidated
        /// compare against it.
        /// </summary>
        private SearchRequest lastResultsRequest;
        /// <summary>
        /// Set by CheckFacetsInvalidated and read by UpdateFacetsIfNeeded to decide whether the
        /// facets must be reloaded.
        /// </summary>
        private bool isFacetsInvalidated;

        /// <summary>
        /// Marks the facets stale when there was no previous request, or when the filters, the
        /// keyword or IncludeFiltersInResult differ. A null new keyword is compared as empty. For
        /// example, the same filters with the keyword changed from "res" to "cap" invalidates the
        /// facets.
        /// </summary>
        private void CheckFacetsInvalidated(SearchRequest lastRequest, SearchRequest newRequest)
        {
            var keyword = newRequest.Keyword ?? string.Empty;

            isFacetsInvalidated = lastRequest.IsEmpty || !newRequest.Filters.Equals(lastRequest.Filters) || !keyword.Equals(lastRequest.Keyword) ||
                newRequest.IncludeFiltersInResult != lastRequest.IncludeFiltersInResult;
        }

        /// <summary>
        /// Search run for unmanaged replace. It returns at once if a search is loading and builds
        /// its request with an explicit page size. It records an empty history entry and reloads
        /// the grid settings for the context. Instead of highlighting results, it stores the
        /// selector's pick as ReplacementOriginComponent. It does not reset the grid state or check
        /// facet invalidation first.
        /// </summary>
        internal async Task SearchForUnmanagedReplaceAsync(Func<IEnumerable<ComponentViewModel>, ComponentViewModel> foundItemSelector = null)
        {
            if (isLoading)
                return;

            using (new Benchmark(benchmarkLogger, "SearchInternal"))
            using (TrackSearch())
            {
                try
                {
                    IsLoading = true;
                    Interlocked.Increment(ref searchTasksCount);
                    var cancellation = new CancellationTokenSource();
                    searchCancellation = cancellation;
                    ErrorMessage = null;

                    SearchHistoryService.GetSearchHistoryService(SearchModuleType.ComponentSearch)
                        .AddSearchStringToTheHistory(string.Empty);

                    parameterFilters.ClearModified();

                    int pageSize = MeasurePageSize();
                    var request = requestFactory.Create(pageSize);
                    searchReader.SetRequest(request);
                    var page = await searchReader.GetPageAsync(pageSize, cancellation.Token).ConfigureAwait(true);
                    cancellation.Token.ThrowIfCancellationRequested();

                    SearchResultViewModel.ReloadSearchResultSettingsForCurrentContext();
                    SetPageResult(page, true);
                    ProcessSearchResultErrors(page);

                    lastResultsRequest = page.Request;
                    ComponentSearchViewModel.ReplacementOriginComponent = GetSpecificComponent(foundItemSelector);

                    if (IsFindSimilarSearchMode)
                    {
                        RemoveTopFixedFromResults();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    if (Interlocked.Decrement(ref searchTasksCount) == 0)
                    {
                        IsLoading = false;
                    }
                }
            }
        }
        /// <summary>
        /// Null when there are no results or no selector is given; otherwise it returns whatever
        /// the selector picks.
        /// </summary>
        private ComponentViewModel GetSpecificComponent(Func<IList<ComponentViewModel>, ComponentViewModel> foundItemSelector = null)
        {
            if (!SearchResultViewModel.FoundComponents.Any())
                return null;

            return foundItemSelector?.Invoke(SearchResultViewModel.FoundComponents);
        }
        /// <summary>
        /// Chooses what to select after a search, in order of priority: a pending restored
        /// selection, then the selector's pick, then the first found component. Returns null when
        /// nothing was found.
        /// </summary>
        private IList<ComponentViewModel> GetSpecificOrFirstComponent(Func<IList<ComponentViewModel>, ComponentViewModel> foundItemSelector = null)
        {
            if (!SearchResultViewModel.FoundComponents.Any())
                return null;

            var restoredSelections = GetRestoredSelection();
            if (restoredSelections.Any())
                return restoredSelections;

            var item = foundItemSelector?.Invoke(SearchResultViewModel.FoundComponents);
            if (item == null)
            {
                item = SearchResultViewModel.FoundComponents.FirstOrDefault();
            }

            return new List<ComponentViewModel> { item };
        }
        /// <summary>
        /// Consumes ItemSelectionsToRestore, which is cleared after use, so only the first search
        /// after it is set restores it. Managed contexts match entries by component Guid. Unmanaged
        /// contexts match by a unique key built from the component and the source. If nothing
        /// matches, the first found component is used. An empty list means there was nothing to
        /// restore.
        /// </summary>
        private IList<ComponentViewModel> GetRestoredSelection()
        {
            var selectedItemsToRestore = ComponentSearchViewModel.ItemSelectionsToRestore;
            if (selectedItemsToRestore != null && selectedItemsToRestore.Any())
            {
                var foundComponents = SearchResultViewModel.FoundComponents;
                List<ComponentViewModel> itemsToSelect;

                if (ComponentSearchViewModel.CurrentCategoryContext.IsManaged)
                {
                    itemsToSelect = foundComponents.Where(c => selectedItemsToRestore.Any(i => string.Equals(i.ItemId, c.Component.Guid, StringComparison.InvariantCulture))).ToList();
                }
                else
                {
                    itemsToSelect = foundComponents.Where(c => selectedItemsToRestore.Any(i => string.Equals(i.ItemId, ComponentKeyBuilder.BuildComponentUniqueKey(c.Component, SearchSource)))).ToList();
                    // When not every saved entry matched by key and the source has no local
                    // library key fields, matching falls back to grid position. For example, saved
                    // indexes 0 and 2 select the components at rows 0 and 2.
                    if (itemsToSelect.Count != selectedItemsToRestore.Count && !ComponentKeyBuilder.HasLocalLibraryKeyFields(SearchSource))
                    {
                        itemsToSelect = foundComponents.Where(c => selectedItemsToRestore.Any(i => i.IndexInGrid == foundComponents.IndexOf(c))).ToList();
                    }
                }
                var result = itemsToSelect.Any() ? itemsToSelect : (foundComponents.Any() ? new List<ComponentViewModel> { foundComponents.FirstOrDefault() } : new List<ComponentViewModel>());
                ComponentSearchViewModel.ItemSelectionsToRestore = null;
                return result;
            }

            return new List<ComponentViewModel>();
        }
        /// <summary>
        /// Removes from the grid each row whose Guid equals a top fixed item's Guid.
        /// </summary>
        private void RemoveTopFixedFromResults()
        {
            foreach (var item in ComponentSearchViewModel.TopFixedItems)
            {
                var componentToRemove = SearchResultViewModel.GridItemsSource.FirstOrDefault(x => (x as ComponentViewModel)?.Guid.Equals(item.Guid) == true);
                SearchResultViewModel.GridItemsSource.Remove(componentToRemove);
            }
        }

        /// <summary>
        /// Only ResultedItemCountLimitExceeded shows a warning. Other non-NoError codes pass
        /// without a message.
        /// </summary>
        private static void ProcessSearchResultErrors(SearchResultPage page)
        {
            if (page.ErrorCode == SearchResultErrorCode.NoError)
                return;

            if (page.ErrorCode == SearchResultErrorCode.ResultedItemCountLimitExceeded)
            {
                MessageBox.ShowWarning("The maximum number of components that can be grouped in a category is 10,000. All components above this limit will not be presented.", "Warning");
            }
        }

        /// <summary>
        /// Matches found components whose revision-less Guid is in the given set.
        /// </summary>
        public IEnumerable<ComponentViewModel> EnumerateFoundedComponentsByRevisions(HashSet<string> revisions)
        {
            return SearchResultViewModel.FoundComponents.Where(comp => revisions.Contains(comp.RevisionlessGuid));
        }

        /// <summary>
        /// Appends a page without clearing the grid. The part-search row is added only when no full
        /// search is loading.
        /// </summary>
        public void AddPageResult(SearchResultPage page)
        {
            SetPageResult(page, false, !IsLoading);
        }

        /// <summary>
        /// With clearResult set, the page's facet loader replaces the previous one and a facet
        /// update starts without being awaited. In every case the page becomes component view
        /// models, is passed to the grid, and TotalFound is refreshed.
        /// </summary>
        private void SetPageResult(SearchResultPage page, bool clearResult, bool addPartSearch = true)
        {
            if (clearResult)
            {
                facetsLoader = page.Filters;

                UpdateFacetsIfNeeded().FireAndForget();
            }

            var newItems = componentViewModelFactory.Create(page);
            SearchResultViewModel.SetItemsSource(newItems, clearResult, SearchSource, addPartSearch);
            OnPropertyChanged(nameof(TotalFound));
        }

        /// <summary>
        /// Reloads the filter panel facets when forced, or when the filters are visible and either
        /// stale or empty. For example, visible filters that are non-empty and not invalidated skip
        /// the reload. The groups are gathered off the UI thread, then applied to the filter view
        /// model through the dispatcher. Any exception is ignored, and the loading flag is always
        /// cleared in finally.
        /// </summary>
        public async Task UpdateFacetsIfNeeded(bool forceUpdate = false)
        {
            try
            {
                var needUpdate = forceUpdate || (FiltersAreVisible && (isFacetsInvalidated || parameterFilters.IsEmpty));
                // The loading flag mirrors needUpdate, so it is switched off at once when nothing
                // will load.
                parameterFilters.IsLoading = needUpdate;

                if (!needUpdate)
                    return;

                var facetGroups = await GetAvailableFilterGroups().ConfigureAwait(false);
                // A source with no field filters yields null, and the panel keeps its current
                // groups.
                if (facetGroups == null)
                    return;

                var displayingGroups = GetFilterGroupsForDisplaying(facetGroups);

                await dispatcher.BeginInvoke(4, () =>
                    parameterFilters.Update(filterFactory, displayingGroups, true)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                parameterFilters.IsLoading = false;
            }
        }

        /// <summary>
        /// Takes the facets from the latest page when the source supports facet counts and a loader
        /// exists; a null result becomes an empty SearchSourceFilters. Otherwise it asks the
        /// current category context for its filters. Returns null when FieldFilters is null.
        /// </summary>
        private async Task<List<FilterGroup>> GetAvailableFilterGroups()
        {
            SearchSourceFilters searchFilters;
            if (facetsLoader != null && SearchSource.IsFacetCountSupported)
            {
                searchFilters = (await facetsLoader.Value.ConfigureAwait(false)) ?? new SearchSourceFilters();
            }
            else
            {
                searchFilters = await ComponentSearchViewModel.CurrentCategoryContext.GetFiltersAsync().ConfigureAwait(false);
            }

            var facetGroups = searchFilters.FieldFilters?.Values.ToList();
            return facetGroups;
        }

        /// <summary>
        /// Merges each facet group with the initial group of the same id, so values that were
        /// initially available stay listed. For example, facet values {A, B} and initial values {B,
        /// C} give {A, B, C}. Facet groups without an initial counterpart pass through unchanged,
        /// and initial groups missing from the facets are not added.
        /// </summary>
        private List<FilterGroup> GetFilterGroupsForDisplaying(List<FilterGroup> facetGroups)
        {
            // ToDictionary throws on a duplicate id. That exception reaches the catch in
            // UpdateFacetsIfNeeded, which leaves the panel as it was.
            var initialFilters = searchRequestParameters.ParameterFiltersWithAllAvailableValues.ToDictionary(x => x.Id);

            var result = new List<FilterGroup>();
            foreach (var facetGroup in facetGroups)
            {
                if (initialFilters.TryGetValue(facetGroup.Id, out FilterGroup initialGroup))
                {
                    // Copies the group so that the merged values do not change the facet group
                    // itself.
                    var newGroup = facetGroup.Copy();
                    newGroup.Values = facetGroup.Values.Union(initialGroup.Values);
                    result.Add(newGroup);
                }
                else
                {
                    result.Add(facetGroup);
                }
            }

            return result;
        }

        /// <summary>
        /// Makes every selected component re-query whether its commands can execute.
        /// </summary>
        public void RaiseSelectedCommandsStateChanged()
        {
            SelectedComponents.ForEach(c => c.RaiseCommandCanExecuteStateChanged());
        }

        /// <summary>
        /// Fetches the next page and appends it. It does nothing while a full search is loading or
        /// when the grid is grouped. It uses the cancellation token of the latest full search and
        /// signals busy state through IsLoadingNextPage only, leaving the search counter and
        /// IsLoading untouched.
        /// </summary>
        public async Task ResumeSearchAsync()
        {
            if (isLoading || SearchResultViewModel.IsDataGrouped)
                return;

            ComponentSearchViewModel.CurrentCategoryContext.SaveGridAreaSettingsForCurrentContext();
            using (new Benchmark(benchmarkLogger, dispatcher, "ResumeSearch", elapsed => TotalSearchTimeElapsed = elapsed))
            {
                try
                {
                    IsLoadingNextPage = true;

                    ResetElapsedTimeValues();
                    //we don't send initial request to dms, so we say that result was taken from server cache 
                    ServerSearchTimeElapsed = 0;

                    var page = await searchReader.GetPageAsync(MeasurePageSize(), searchCancellation.Token);

                    // The page is appended rather than replacing the grid, and the reader's
                    // advanced request becomes the applied one.
                    SetPageResult(page, false);
                    lastResultsRequest = page.Request;
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    IsLoadingNextPage = false;
                }
            }
        }

        /// <summary>
        /// Deselects the keyword filter and resets the parameter filters. Any search that follows
        /// comes from the resulting parameter changes, not from here.
        /// </summary>
        public void ResetAllFilters()
        {
            SearchKeywordFilter.IsSelected = false;
            parameterFilters.Reset();
        }

        /// <summary>
        /// Does nothing for null or empty input. When the details view suppresses selection
        /// changes, the selection goes straight to the provider; otherwise it goes through the
        /// details view.
        /// </summary>
        private void HighlightFoundItems(IList<ComponentViewModel> itemsToHighlight)
        {
            if (itemsToHighlight == null || !itemsToHighlight.Any())
                return;

            if (ComponentDetailsViewModel.SupressSelectedChanged)
                selectedComponentsProvider.ChangeSelection(itemsToHighlight, false);
            else
                ComponentDetailsViewModel.ChangeSelection(itemsToHighlight, false);
        }


        /// <summary>
        /// Clears all three timings so the previous search's numbers are not shown. The derived
        /// totals then also evaluate to null.
        /// </summary>
        private void ResetElapsedTimeValues()
        {
            ServerPageLoadTimeElapsed = null;
            ServerSearchTimeElapsed = null;
            TotalSearchTimeElapsed = null;
        }

        #endregion Search
        /// <summary>
        /// Appends " UX Operation" to the description; for example "Search" becomes "Search UX
        /// Operation". The post action receives the elapsed time.
        /// </summary>
        private Benchmark CreateUxBenchmark(string description, Action<long> postAction)
        {
            return new Benchmark(benchmarkLogger, dispatcher, description + " UX Operation", postAction);
        }

        /// <summary>
        /// True only when the current category has at least one child.
        /// </summary>
        public bool CanExecuteInheritColumnSettings =>
            ComponentSearchViewModel.CurrentCategoryContext?.CategoryViewModel?.Children?.Any() == true;
        private void InheritColumnSettingsCommandExecute()
        {
            ComponentSearchViewModel.CurrentCategoryContext?.SaveGridAreaSettingsForCurrentContext(true);
        }
        /// <summary>
        /// Visible rows plus one. When no grid view is attached, the lifted addition gives null and
        /// DefaultPageSize is used. For example, 25 visible rows give 26, and no grid gives 100.
        /// </summary>
        public int MeasurePageSize()
        {
            return ComponentsGridView?.MeasureNumberOfVisibleRows() +1 ?? DefaultPageSize; //calculation rounds values incorrectly
        }
        /// <summary>
        /// The teaser is always reset. A new lookup starts only for non-empty text.
        /// </summary>
        private void TryGetInfoFromPartSearch(string text)
        {
            PartSearchTeaser.Reset();

            if (string.IsNullOrEmpty(text))
                return;

            PartSearchTeaser.StartSearch(text);
        }

        /// <summary>
        /// Forgets the reader state and lastResultsRequest so that SearchAsync does not skip the
        /// search as already applied.
        /// </summary>
        public Task RefreshResults()
        {
            ComponentSearchViewModel.CurrentCategoryContext.SaveGridAreaSettingsForCurrentContext();
            searchReader.Reset();
            lastResultsRequest = default;
            return SearchAsync();
        }
        /// <summary>
        /// Stored on the shared parameters, which the request factory reads.
        /// </summary>
        public void SetHiddenFilters(List<FilterGroup> filters)
        {
            searchRequestParameters.HiddenParameterFilters = filters;
        }

        internal int DefaultPageSize { get; set; } = 100;
        public IComponentsGridView ComponentsGridView { get; set; }
        public bool IsOnlyLatest { get; set; } = true;
        /// <summary>
        /// Search source this context queries. The source type drives the analytics mapping, the
        /// command availability and the similar-search mode.
        /// </summary>
        public readonly Melnotro.Edp.ComponentSearch.Interfaces.SearchSources.ISearchSource SearchSource;
        private string errorMessage;
        private long? serverSearchTimeElapsed;
        private long? serverPageLoadTimeElapsed;
        private long? totalSearchTimeElapsed;
        private bool filtersExpanded;
        private bool filtersPopupExpanded;
        /// <summary>
        /// A change also notifies HasError.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                SetAndNotifyChangedProperties(ref errorMessage, value, new[] { nameof(ErrorMessage), nameof(this.HasError) });
            }
        }

        /// <summary>
        /// Each full search registers these subscribers on its own cancellation token.
        /// </summary>
        public event Action CancellationRequested;
        public bool IsFindSimilarSearchMode => SearchSource.Type == SearchSourceType.FullSimilarSearch;
        public virtual bool ShowStopLoadingCommand { get; } = false;
        /// <summary>
        /// True when the reader's current request equals the one behind the shown results. Search
        /// entry points use it to skip redundant searches.
        /// </summary>
        public bool IsFiltersApplied => searchReader.Request.Equals(lastResultsRequest);
        /// <summary>
        /// A change also notifies ServerTotalTimeElapsed, which is derived from this value.
        /// </summary>
        public long? ServerSearchTimeElapsed
        {
            get { return serverSearchTimeElapsed; }
            set
            {
                SetAndNotifyChangedProperties(ref serverSearchTimeElapsed, value, nameof(ServerSearchTimeElapsed), nameof(ServerTotalTimeElapsed));
            }
        }

        public long? ServerPageLoadTimeElapsed
        {
            get { return serverPageLoadTimeElapsed; }
            set
            {
                SetAndNotifyChangedProperties(ref serverPageLoadTimeElapsed, value, nameof(ServerPageLoadTimeElapsed), nameof(ServerTotalTimeElapsed));
            }
        }

        /// <summary>
        /// Lifted subtraction, so it is null when either part is null. For example, a total of 900
        /// with a server total of 420 gives 480.
        /// </summary>
        public long? UiUpdateTimeElapsed => TotalSearchTimeElapsed - ServerTotalTimeElapsed;

        /// <summary>
        /// Null when either part is null. For example, a page load of 120 and a search time of 300
        /// give 420.
        /// </summary>
        public long? ServerTotalTimeElapsed => ServerPageLoadTimeElapsed + ServerSearchTimeElapsed;

        public long? TotalSearchTimeElapsed
        {
            get { return totalSearchTimeElapsed; }
            set
            {
                SetAndNotifyChangedProperties(ref totalSearchTimeElapsed, value, nameof(TotalSearchTimeElapsed), nameof(UiUpdateTimeElapsed));
            }
        }
        /// <summary>
        /// Also notifies IsBusy and CanShowEmptyContent, which both read this flag.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            set => SetAndNotifyChangedProperties(ref isLoading, value, nameof(IsLoading), nameof(IsBusy), nameof(CanShowEmptyContent));
        }

        public bool IsLoadingNextPage
        {
            get => isLoadingNextPage;
            private set => SetAndNotifyChangedProperties(ref isLoadingNextPage, value, nameof(IsLoadingNextPage), nameof(IsBusy));
        }

        public bool IsBusy => IsLoading || IsLoadingNextPage;
        public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

        public Task RefreshContent(bool useCanonicalSource = false)
        {
            return ComponentSearchViewModel.RefreshContent(useCanonicalSource);
        }

        public bool IsOnline => ComponentSearchViewModel.IsOnline;
        public ComponentSearchViewModel ComponentSearch => ComponentSearchViewModel;
        public ComponentSearchViewModel ComponentSearchViewModel { get; }
        /// <summary>
        /// Non-null only when the details view holds exactly one real selected item.
        /// </summary>
        public ComponentViewModel SingleSelectedComponent => ComponentDetailsViewModel?.RealSelectedItems?.Count() == 1 ? ComponentDetailsViewModel?.RealSelectedItems?.FirstOrDefault() : null;
        public ComponentDragAndDropManager DragAndDropManager => ComponentSearchViewModel.DragAndDropManager;
        public ComponentViewModelFactory ComponentViewModelFactory => componentViewModelFactory;
        public ICommand ResumeSearchCommand { get; }
        public ICommand StartSearchCommand { get; }
        public ICommand StopSearchCommand { get; protected set; }
        public ICommand ResetAllFiltersCommand { get; }
        //Commands
        public ICommand PlaceCommand { get; }
        public ICommand CreateOrEditPclCommand { get; }
        public ICommand ShowWithVaultExplorerCommand { get; }
        public ICommand ShowItemHistoryCommand { get; }
        public ICommand CreateComponentCommand { get; }
        public ICommand DeleteComponentCommand { get; }
        public ICommand CloneComponentCommand { get; }
        public ICommand ChangeComponentTypeCommand { get; }
        public ICommand DownloadComponentsCommand { get; }
        public ICommand InheritColumnSettingsCommand { get; }
        private IEnumerable<ComponentViewModel> SelectedComponents => selectedComponentsProvider.SelectedComponents;
        private bool IsSingleSelected => SelectedComponents?.Count() == 1;
        private bool IsMultiSelected => SelectedComponents?.Count() > 1;
        /// <summary>
        /// Asks the provider only when exactly one component is selected; otherwise it is null.
        /// </summary>
        private ComponentViewModel SingleSelected => IsSingleSelected ? selectedComponentsProvider.GetSelectedComponent() : null;
        private bool IsNotReplaceMode => ComponentSearchViewModel.Mode != ComponentsPanelMode.Replace;
        /// <summary>
        /// Falls back to the default text when zero or several components are selected.
        /// </summary>
        public string PlaceCommandHeader => SingleSelected?.PlaceCommandHeader ?? "Place";
        public string NavigateToHeader => SingleSelected?.NavigateToHeader ?? NavigateHeaderDefault;
        public ICommand EditCommand { get; }
        public string EditCommandText => SearchSource.Type == SearchSourceType.DbLib ? "Edit Symbol..." : "Edit...";
        public bool IsNotModelsSearchMode => ComponentSearchViewModel.Mode != ComponentsPanelMode.ServerModelsSearch && ComponentSearchViewModel.Mode != ComponentsPanelMode.SimModelsSearch;

        public bool IsServerModelsSource => SearchSource is IServerModelsSearchSource;

        /// <summary>
        /// True for every source that is not a server-models source. For a server-models source it
        /// is true only for the WorkflowManager kind.
        /// </summary>
        public bool IsPlacementAvailable
        {
            get
            {
                return !(SearchSource is IServerModelsSearchSource frmwlModelsSearchSource) ||
                       frmwlModelsSearchSource.Kind == ModelKind.WorkflowManager;
            }
        }
        /// <summary>
        /// Hidden for managed sources, server-models sources and model search modes.
        /// </summary>
        public bool ShowLibraryReportMenuItems => SearchSource.Type != SearchSourceType.Managed && !IsServerModelsSource && IsNotModelsSearchMode;

        /// <summary>
        /// Server-models sources create a model next to the first selected component. Every other
        /// source asks the command sender to create a component.
        /// </summary>
        private void CreateComponent()
        {
            if (SearchSource is IServerModelsSearchSource modelsSearchSource)
            {
                CreateNewModel(modelsSearchSource);
                return;
            }

            commandSender.CreateComponent();
        }
        /// <summary>
        /// Async void, so errors from fetching revision info are caught and shown through
        /// ErrorMessage rather than thrown. The folder comes from the first selected component's
        /// revision info and the vault from its SourceGuid. Does nothing when no component is
        /// selected.
        /// </summary>
        private async void CreateNewModel(IServerModelsSearchSource modelsSearchSource)
        {
            var selectedComponent = SelectedComponents.FirstOrDefault();
            if (selectedComponent != null)
            {
                RevisionInfoDto revisionInfo;
                try
                {
                    revisionInfo = await selectedComponent.Component.GetRevisionInfoAsync();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ErrorExtensions.GetErrorMessage(ex);
                    return;
                }

                var folderGuid = revisionInfo.FolderId;
                var vaultGuid = selectedComponent.SourceGuid;

                string contentTypeGuid = string.Empty;
                // Each handled kind selects a fixed content type id. Any other kind leaves the id
                // empty, and no model is created.
                switch (modelsSearchSource.Kind)
                {
                    case ModelKind.Plugin:
                        contentTypeGuid = "CB09A478-E317-11DF-B822-12313F0024A2";
                        break;
                    case ModelKind.FunctionalRule:
                        contentTypeGuid = "CB22DA24-E317-11DF-B822-12313F0024A2";
                        break;
                    case ModelKind.WorkflowManager:
                        contentTypeGuid = "5BD1A559-DFAC-47AA-8F8F-3BCD7B78C628";
                        break;
                }

                if (!string.IsNullOrEmpty(contentTypeGuid))
                {
                    dispatcher.Invoke(() =>
                        commandSender.CreateModel(vaultGuid, folderGuid, contentTypeGuid));
                }
            }
        }
        /// <summary>
        /// Requires normal mode, online, an editor license, and a Managed or Database source.
        /// </summary>
        private bool CanCreateComponent()
        {
            return IsNotReplaceMode && IsNotModelsSearchMode && ComponentSearchViewModel.IsOnline && 
                ComponentSearchViewModel.GetIsEditorsLicenseValue() &&
                (SearchSource.Type == SearchSourceType.Managed || SearchSource.Type == SearchSourceType.Database);
        }
        /// <summary>
        /// Requires normal mode, online, an editor license and at least one selected component.
        /// </summary>
        private bool CanDeleteComponent()
        {
            return IsNotReplaceMode && IsNotModelsSearchMode && ComponentSearchViewModel.IsOnline && 
                ComponentSearchViewModel.GetIsEditorsLicenseValue() &&
                SelectedComponents.Any();
        }
        /// <summary>
        /// Uses the first selected component's source for the whole batch, and passes every
        /// selected component's item guid and revision hrid.
        /// </summary>
        private void DeleteComponent()
        {
            if (SelectedComponents != null && SelectedComponents.Any())
            {
                var serverGuid = SelectedComponents.First().SourceGuid;
                var itemGuids = SelectedComponents.Select(c => c.ItemGuid).ToWideStrings();
                var stubURIs = SelectedComponents.Select(c => c.Component.RevisionHrid).ToWideStrings();
                EDesignDataServer.DeleteComponents(true, serverGuid, itemGuids, stubURIs);
            }
        }
        private void CloneComponentCommandExecute()
        {
            SingleSelected?.CloneCommand.Execute(null);
        }
        /// <summary>
        /// Requires a single selection in normal mode, online, with an editor license, on a Managed
        /// source.
        /// </summary>
        private bool CanExecuteCloneComponentCommand()
        {
            return IsNotReplaceMode && IsNotModelsSearchMode && IsSingleSelected && 
                ComponentSearchViewModel.IsOnline && ComponentSearchViewModel.GetIsEditorsLicenseValue()
                && SearchSource.Type == SearchSourceType.Managed;
        }

        /// <summary>
        /// Every selected component is downloaded from the first one's source. Nothing runs when
        /// that source guid is null or empty.
        /// </summary>
        private void DownloadComponentsCommandExecute()
        {
            string serverGuid = SelectedComponents?.FirstOrDefault()?.SourceGuid;
            if (string.IsNullOrEmpty(serverGuid))
                return;

            Melnotro.Edp.ComponentSearch.View.Utils.CommandHelper.RunCommand(() => commandSender.DownloadComponents(serverGuid, SelectedComponents.Select(c => c.Guid)));
        }

        private bool CanDownloadComponentsCommand()
        {
            return IsNotReplaceMode && IsNotModelsSearchMode && ComponentSearchViewModel.IsOnline
                && SearchSource.Type == SearchSourceType.Managed;
        }

        /// <summary>
        /// Moves the selected items to the current category's component type on the first selected
        /// component's server. Only when the command helper reports success is a returned error
        /// shown and a delayed refresh started.
        /// </summary>
        private void ChangeComponentType()
        {
            string serverGuid = SelectedComponents?.FirstOrDefault()?.SourceGuid;
            if (string.IsNullOrEmpty(serverGuid))
                return;

            var categoryGuid = ComponentSearchViewModel.CurrentCategoryContext.CategoryViewModel.Guid;
            string error = string.Empty;
            if (Melnotro.Edp.ComponentSearch.View.Utils.CommandHelper.RunCommand(() => commandSender.BatchItemComponentTypeChange(serverGuid, SelectedComponents.Select(c => c.ItemGuid), categoryGuid, out error), false))
            {
                if (!string.IsNullOrEmpty(error))
                    MessageBox.Show(error, "Component type change error");

                ComponentSearchViewModel.RefreshContentWithDelay();
            }
        }
        private bool CanChangeComponentType()
        {
            return ComponentSearchViewModel.IsOnline && ComponentSearchViewModel.GetIsEditorsLicenseValue() && SearchSource.Type == SearchSourceType.Managed;
        }

        /// <summary>
        /// Delegates to the single selected component's place command with the context-menu invoke
        /// method. False in replace or models mode and without a single selection.
        /// </summary>
        private bool CanExecutePlaceCommand()
        {
            var x = IsNotReplaceMode && IsNotModelsSearchMode && SingleSelected?.PlaceCommand?.CanExecute(PlacementInvokeMethod.ContextMenu) == true;
            return x;
        }
        private void PlaceCommandExecute()
        {
            SingleSelected?.PlaceCommand.Execute(PlacementInvokeMethod.ContextMenu);
        }
        /// <summary>
        /// Requires online and an editor license before asking the single selected component.
        /// </summary>
        private bool CanExecuteCreateOrEditPclCommand()
        {
            if (ComponentSearchViewModel.IsOnline && ComponentSearchViewModel.GetIsEditorsLicenseValue())
                return SingleSelected?.CreateOrEditPclCommand.CanExecute(null) ?? false;

            return false;
        }
        private void CreateOrEditPclCommandExecute()
        {
            SingleSelected?.CreateOrEditPclCommand.Execute(null);
        }
        private bool CanExecuteShowWithVaultExplorerCommand()
        {
            return SingleSelected?.ShowWithVaultExplorerCommand.CanExecute(null) == true;
        }
        private void ShowWithVaultExplorerCommandExecute()
        {
            SingleSelected?.ShowWithVaultExplorerCommand.Execute(null);
        }
        /// <summary>
        /// Offline always gives false; online, it asks the single selected component.
        /// </summary>
        private bool CanExecuteShowItemHistoryCommand()
        {
            if (ComponentSearchViewModel.IsOnline)
                return SingleSelected?.ShowItemHistoryCommand.CanExecute(null) == true;

            return false;
        }
        private void ShowItemHistoryCommandExecute()
        {
            SingleSelected?.ShowItemHistoryCommand?.Execute(null);
        }
        /// <summary>
        /// Managed contexts must be online, and an editor license is always needed. Every selected
        /// component must allow editing. On an empty selection, All returns true, so the result
        /// then rests on the mode checks.
        /// </summary>
        private bool CanExecuteEditCommand()
        {
            if (ComponentSearchViewModel.CurrentCategoryContext?.IsManaged == true && !ComponentSearchViewModel.IsOnline)
                return false;

            if (!ComponentSearchViewModel.GetIsEditorsLicenseValue())
                return false;

            return IsNotReplaceMode && IsNotModelsSearchMode &&
                SelectedComponents.All(component => component.EditCommand?.CanExecute(null) == true);
        }
        /// <summary>
        /// Several selected components go to one batch edit, keyed by the first one's source guid,
        /// with (item guid, guid) pairs. A single selection uses its own edit command.
        /// </summary>
        private async void EditCommandExecute()
        {
            if (IsMultiSelected)
            {
                var itemsServerGuid = SelectedComponents?.FirstOrDefault()?.SourceGuid;

                await commandSender.BatchEditRevision(itemsServerGuid,
                    SelectedComponents?.Select(c => new KeyValuePair<string, string>(c.ItemGuid, c.Guid)).ToArray());
            }
            else
                SingleSelected?.EditCommand.Execute(null);
        }

        /// <summary>
        /// Runs after the delayed ParameterFiltersChanged event. It tracks analytics for each
        /// changed filter unless a filter-change block is active, and saves the filter settings.
        /// Then it searches only when the request differs from the last results; otherwise it
        /// cancels the benchmark action so no time is reported. Cancellation clears the error text,
        /// and other exceptions are shown.
        /// </summary>
        public async Task ApplyFiltersAsync()
        {
            using (var benchmark = CreateUxBenchmark("Apply Filters", elapsed => TotalSearchTimeElapsed = elapsed))
            {
                try
                {
                    parameterFilters?.OnSelectionChanged(name =>
                    {
                        if (!FilterChangesBlocker.EventsBlocked)
                            ComponentSearchAnalytics.TrackFilter(name);
                    });
                    SaveFiltersSettings();

                    if (IsFiltersApplied)
                    {
                        benchmark.CancelAction();
                        return;
                    }

                    await SearchAsync().ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    ErrorMessage = string.Empty;
                }
                catch (Exception ex)
                {
                    ErrorMessage = ErrorExtensions.GetErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Skipped in dialog mode. Settings are stored under the current search-source key.
        /// </summary>
        public void SaveFiltersSettings()
        {
            if (ComponentSearchViewModel.DialogMode)
                return;

            var searchSourceKey = ComponentSearchViewModel.CurrentCategoryContext.GetCurrentSearchSourceKey();
            var settings = BuildSettings();
            optionsManager.SaveFiltersSettings(searchSourceKey, settings);
        }

        /// <summary>
        /// Unlike SaveFiltersSettings, this also runs in dialog mode.
        /// </summary>
        public void SaveFavoriteFiltersSettings()
        {
            var searchSourceKey = ComponentSearchViewModel.CurrentCategoryContext.GetCurrentSearchSourceKey();
            var settings = new FavoriteFiltersSettings(parameterFilters.GetIsFavoriteSettings());
            optionsManager.SaveFavoriteFiltersSettings(searchSourceKey, settings);
        }

        private FiltersSettings BuildSettings()
        {
            return new FiltersSettings(searchRequestParameters);
        }

        public IDisposable SuppressSearchStart()
        {
            return searchBlocker.DeclareBlock();
        }

        /// <summary>
        /// Paired with EndContextUpdate, which finishes the details view update and searches.
        /// </summary>
        public void BeginContextUpdate()
        {
            ComponentDetailsViewModel.BeginContextUpdate();
        }

        /// <summary>
        /// Async void, so all exceptions end in ErrorMessage. It rebuilds the request and searches
        /// unless it matches the last results, and in that case it cancels the benchmark action.
        /// IsLoading is forced off in finally, whatever path is taken.
        /// </summary>
        public async void EndContextUpdate()
        {
            try
            {
                using (var benchmark = CreateUxBenchmark("Context Update", elapsed => TotalSearchTimeElapsed = elapsed))
                {
                    RaisePropertyChanged(nameof(IsSearchEnabled));
                    RaisePropertyChanged(nameof(ComponentDetailsViewModel));
                    ComponentDetailsViewModel.EndContextUpdate();

                    var request = requestFactory.Create();
                    searchReader.SetRequest(request);

                    if (IsFiltersApplied)
                    {
                        benchmark.CancelAction();
                        return;
                    }

                    await SearchAsync().ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
                ErrorMessage = string.Empty;
            }
            catch (Exception ex)
            {
                ErrorMessage = ErrorExtensions.GetErrorMessage(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #region Server
        /// <summary>
        /// The server module is looked up by name on each access. The as cast yields null if that
        /// module does not implement IEDesignDataInterface.
        /// </summary>
        private static IEDesignDataInterface EDesignDataServer => DXP.GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface;

        #endregion Server
    }
}
