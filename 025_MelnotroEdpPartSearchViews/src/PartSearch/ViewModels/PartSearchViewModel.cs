/*
 * Runs a part search panel. Keyword, category and parameter-filter input reaches the class through
 * commands and an event manager, and most of it ends in DoSearchAsync. DoSearchAsync cancels any
 * running search and builds a paged main request plus a zero-size facets request. It fills
 * FoundParts and GridItemsSource, and applies the facets to the filter panel on the dispatcher
 * without waiting for them. Supplier links for each page are fetched in one batch, and each part's
 * presentation reads its own entry from that batch. Row selection sets the active part, the
 * embedded comparer and the enable state of the place, datasheet, acquire and download commands.
 * Export operations send the selected links, parameters or datasheets to the supply data inserter.
 * searchRequest and the cancellation source carry over between a full search and later "search
 * more" pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Controls.Wpf.Settings;
using static Melnotro.Controls.Wpf.Settings.SettingsService;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.A365Exposure;
using Melnotro.Edp.PartSearch.Views.Common.AlnevioCategories;
using Melnotro.Edp.PartSearch.Views.Common.Controls;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;
using Melnotro.Edp.PartSearch.Views.Common.Logger;
using Melnotro.Edp.PartSearch.Views.PartSearch.Compare.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.Converters;
using Melnotro.Edp.PartSearch.Views.PartSearch.Options.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.SearchBox.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.Interfaces.PartRequest;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using Melnotro.Edp.Search.Common.View;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.View.PartRequest.Implementation;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Services;
using DevExpress.Mvvm;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using AsyncCommand = Melnotro.Controls.Wpf.AsyncCommand;
using TryFinally = Melnotro.Edp.Search.Common.Interfaces.Utils.TryFinally;
using Messenger = DevExpress.Mvvm.Messenger;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    /// <summary>The root view model for the part search view.</summary>
    public class PartSearchViewModel : NotifyPropertyChangedBase, ISearchPanelViewModel, IBusyIndicator, ISupportServices
    {
        /// <summary>
        /// Filled from the first exposure panel that carries a learn-more command; the
        /// null-coalescing assignment in the setter keeps that first command when later panels are
        /// assigned.
        /// </summary>
        private ICommand a365LearnMoreCommand = null;
        private A365ExposureViewModel a365ExposureViewModel;

        /// <summary>
        /// Set by OnPortalStatusChanged: a new panel while the portal is logged out, null once it
        /// is logged in. IsA365ExposurePanelVisible is notified together with this property.
        /// </summary>
        public A365ExposureViewModel A365ExposurePanel
        {
            get => a365ExposureViewModel;
            set
            {
                // The command capture runs only when the setter reports a change; assigning the
                // same panel again does nothing beyond the base class check.
                if (SetAndNotifyChangedProperties(ref a365ExposureViewModel, value, nameof(A365ExposurePanel),
                        nameof(IsA365ExposurePanelVisible)))
                {
                    a365LearnMoreCommand = a365LearnMoreCommand ?? value?.LearnMoreCommand;
                }
            }
        }

        public bool IsA365ExposurePanelVisible => A365ExposurePanel != null;

        /// <summary>
        /// Rebinds the portal-dependent commands in the shared command factory. When the portal is
        /// logged out, null is assigned under each name, so acquire, download and place have no
        /// command there. Acquire takes its initial enabled state from the vault connections;
        /// download and place are assigned as enabled.
        /// </summary>
        private void UpdateA365RestrictedCommands()
        {
            var isConnected = DxpHelper.IsPortalLoggedIn();

            commandFactory.AssignCommand(nameof(AcquireCommand), isConnected ? AcquireCommand : null,
                CanAcquireByInitCommands());
            commandFactory.AssignCommand(nameof(DownloadCommand), isConnected ? DownloadCommand : null, true);
            commandFactory.AssignCommand(nameof(PlaceCommand), isConnected ? PlaceCommand : null, true);
        }

        /// <summary>
        /// Returns the scope that DoSearchAsync disposes when the search finishes or throws.
        /// "Search more" pages get a no-op scope and are not tracked. So does a search with no
        /// keyword, no parameter facet and no category (Select mode with All scope). Only the
        /// remaining searches log the UI mode and open a tracked search.
        /// </summary>
        private IDisposable TrackSearch(bool searchMore)
        {
            if (searchMore)
            {
                return TryFinally.Nothing();
            }

            var searchMode = GetSearchMode();
            var searchScope = GetSearchScope();

            if (searchMode == PartSearchAnalytics.SearchMode.Select && searchScope == PartSearchAnalytics.SearchScope.All)
            {
                return TryFinally.Nothing();
            }

            PartSearchAnalytics.TrackUiMode(DialogMode, isCompactMode: IsCompactMode);

            return PartSearchAnalytics.TrackSearch(searchMode, searchScope);
        }

        /// <summary>
        /// Precedence is keyword, then parameter facets, then plain selection. Example: keyword
        /// "10k" with a resistance filter selected gives Text, because the keyword check runs
        /// first.
        /// </summary>
        private PartSearchAnalytics.SearchMode GetSearchMode()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                return PartSearchAnalytics.SearchMode.Text;
            }

            if (Filters.ParameterFilters.GetSelected().Any())
            {
                return PartSearchAnalytics.SearchMode.Facet;
            }

            return PartSearchAnalytics.SearchMode.Select;
        }

        /// <summary>
        /// Only categories kept by GetSelectedCategories count, so a selection whose categories are
        /// all marked IsSearchIgnoring yields All.
        /// </summary>
        private PartSearchAnalytics.SearchScope GetSearchScope()
        {
            if (GetSelectedCategories().Any())
            {
                return PartSearchAnalytics.SearchScope.Category;
            }

            return PartSearchAnalytics.SearchScope.All;
        }

        /// <summary>
        /// Built once in the constructor and handed to every found part through the interaction
        /// context. Each entry pairs an export action with the check that reports whether it is
        /// possible.
        /// </summary>
        private readonly IDictionary<OperationKind, ExportOperationViewModel> exportOperations;

        /// <summary>
        /// The two supplier-link entries differ only in the withParameters flag, which ends up as
        /// IncludeParameters on the request.
        /// </summary>
        private IDictionary<OperationKind, ExportOperationViewModel> InitializeExportOperations()
        {
            return new Dictionary<OperationKind, ExportOperationViewModel>
            {
                { OperationKind.ExportSupplierLinks, new ExportOperationViewModel(() => ExportSupplierLinks(false), () => CanExportSupplierLinks(false)) },
                { OperationKind.ExportSupplierLinksWithParameters, new ExportOperationViewModel(() => ExportSupplierLinks(true), () => CanExportSupplierLinks(true)) },
                { OperationKind.ExportParameters, new ExportOperationViewModel(ExportParameters, CanExportParameters) },
                { OperationKind.ExportDatasheets, new ExportOperationViewModel(ExportDatasheets, CanExportDatasheets) },
                { OperationKind.ExportItemToLib, new ExportOperationViewModel(ExportItemToLib, CanExportItemToLib) },
            };
        }

        /// <summary>
        /// Returns quietly when the inserter service is not available. The request is built from
        /// the current link selection, with the first-link fallback described in
        /// GetSelectedSupplierLinksDto.
        /// </summary>
        private void ExportSupplierLinks(bool withParameters)
        {
            if (!SupplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            SupplyDataInserter.Export(GetSupplierLinksExportRequest(withParameters));
        }

        /// <summary>
        /// Needs an active part because GetParametersExportRequest reads ActivePart.Parameters
        /// directly.
        /// </summary>
        private void ExportParameters()
        {
            if (ActivePart == null || !SupplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            SupplyDataInserter.Export(GetParametersExportRequest());
        }

        /// <summary>
        /// Needs an active part because GetDatasheetsExportRequest reads ActivePart.Datasheets
        /// directly.
        /// </summary>
        private void ExportDatasheets()
        {
            if (ActivePart == null || !SupplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            SupplyDataInserter.Export(GetDatasheetsExportRequest());
        }

        /// <summary>
        /// Sends the same link selection as ExportSupplierLinks, flagged as a whole-item library
        /// export.
        /// </summary>
        private void ExportItemToLib()
        {
            if (!SupplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            SupplyDataInserter.Export(GetExportItemToLibRequest());
        }

        /// <summary>
        /// Exports are never offered in dialog mode. The selection is computed once and passed to
        /// the request builder, so the emptiness check and the inserter see the same dictionary.
        /// </summary>
        private ExportOperationState CanExportSupplierLinks(bool withParameters)
        {
            if (DialogMode)
            {
                return ExportOperationState.NotPossible;
            }

            var supplierLinksDto = GetSelectedSupplierLinksDto();

            if (supplierLinksDto.Count == 0 || !SupplyDataInserter.IsServiceAvailable())
            {
                return ExportOperationState.NotPossible;
            }

            return SupplyDataInserter.IsExportPossible(GetSupplierLinksExportRequest(withParameters, supplierLinksDto));
        }

        /// <summary>
        /// The order of the short-circuit conditions matters: ActivePart is checked for null before
        /// its Parameters are read. An empty parameter selection is reported as NotPossible without
        /// asking the inserter.
        /// </summary>
        private ExportOperationState CanExportParameters()
        {
            if (DialogMode || ActivePart == null || ActivePart.Parameters.SelectedItems.Count == 0 || !SupplyDataInserter.IsServiceAvailable())
            {
                return ExportOperationState.NotPossible;
            }

            return SupplyDataInserter.IsExportPossible(GetParametersExportRequest());
        }

        /// <summary>
        /// Same guard order as CanExportParameters, applied to the active part's selected
        /// datasheets.
        /// </summary>
        private ExportOperationState CanExportDatasheets()
        {
            if (DialogMode || ActivePart == null || ActivePart.Datasheets.SelectedItems.Count == 0 || !SupplyDataInserter.IsServiceAvailable())
            {
                return ExportOperationState.NotPossible;
            }

            return SupplyDataInserter.IsExportPossible(GetDatasheetsExportRequest());
        }

        /// <summary>
        /// Mirrors CanExportSupplierLinks but asks the inserter about a whole-item export request.
        /// </summary>
        private ExportOperationState CanExportItemToLib()
        {
            if (DialogMode)
            {
                return ExportOperationState.NotPossible;
            }

            var supplierLinksDto = GetSelectedSupplierLinksDto();

            if (supplierLinksDto.Count == 0 || !SupplyDataInserter.IsServiceAvailable())
            {
                return ExportOperationState.NotPossible;
            }

            return SupplyDataInserter.IsExportPossible(GetExportItemToLibRequest(supplierLinksDto));
        }

        /// <summary>
        /// When no links are passed in, the current selection is recomputed. The Can* checks pass
        /// their already computed dictionary to avoid a second computation.
        /// </summary>
        private SupplierLinksExportRequest GetSupplierLinksExportRequest(bool withParameters,
            IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> supplierLinks = null)
        {
            var request = new SupplierLinksExportRequest
            {
                IncludeParameters = withParameters,
                SupplierLinks = supplierLinks ?? GetSelectedSupplierLinksDto()
            };

            return request;
        }

        private ParametersExportRequest GetParametersExportRequest()
        {
            var request = new ParametersExportRequest
            {
                Parameters = GetSelectedParametersDto()
            };

            return request;
        }

        private DatasheetsExportRequest GetDatasheetsExportRequest()
        {
            var request = new DatasheetsExportRequest
            {
                DatasheetUrls = GetSelectedDatasheetsDto()
            };

            return request;
        }

        /// <summary>
        /// Uses the same request type as the link export, but sets ExportWholeItemToLib and leaves
        /// IncludeParameters at its default.
        /// </summary>
        private SupplierLinksExportRequest GetExportItemToLibRequest(IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> supplierLinks = null)
        {
            var request = new SupplierLinksExportRequest
            {
                ExportWholeItemToLib = true,
                SupplierLinks = supplierLinks ?? GetSelectedSupplierLinksDto()
            };

            return request;
        }

        /// <summary>
        /// Explicitly selected supply items win. If none are selected, the first supply item of
        /// each selected row is used instead. Items are grouped by their owning manufacturer part.
        /// Example: links a1 and a2 of part A plus b1 of part B give {A: [a1, a2], B: [b1]}. The
        /// result is empty when neither source yields an item.
        /// </summary>
        private IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> GetSelectedSupplierLinksDto()
        {
            var links = GetSelectedSupplierLinks().ToArray();
            if (links.Length == 0)
            {
                links = GetFirstSupplierLinksOfSelectedParts();
            }

            return links.GroupBy(item => item.PartData)
                .ToDictionary(g => g.Key, g => g.Select(item => item.Data.Source));
        }

        /// <summary>
        /// Rows whose supply info or supply item list is null or empty add nothing, so the array
        /// can be shorter than SelectedParts.
        /// </summary>
        public SupplyItemViewModel[] GetFirstSupplierLinksOfSelectedParts()
        {
            return SelectedParts.Select(part => part.SupplyInfo?.SupplyItems?.FirstOrDefault())
                .Where(item => item != null).ToArray();
        }

        private IDictionary<string, string> GetSelectedParametersDto()
        {
            // Keys are parameter names, and ToDictionary needs them to be distinct within the
            // selection.
            return ActivePart.Parameters.SelectedItems.ToDictionary(item => item.Name, item => item.Value);
        }

        private IEnumerable<string> GetSelectedDatasheetsDto()
        {
            // Returns a lazily evaluated sequence of absolute URI strings, read again each time
            // the request is enumerated.
            return ActivePart.Datasheets.SelectedItems.Select(x => x.Uri.AbsoluteUri);
        }

        /// <summary>
        /// Filter changes do nothing until user interaction has started. After that, the search is
        /// handed to the deferred runner, which was built with DoPreloadAsync and PreloadDelayMsec.
        /// </summary>
        private Task SchedulePreload()
        {
            if (!isUserInteractionStarted)
            {
                return Task.FromResult(false);
            }
            return preloaderRunner.ExecuteAsync();
        }

        /// <summary>
        /// Delay in milliseconds passed to the deferred runner in the constructor.
        /// </summary>
        private const int PreloadDelayMsec = 800;

        private readonly Melnotro.Edp.Search.Common.View.Utils.DeferredTaskRunner preloaderRunner;

        /// <summary>
        /// The most recent search started by a preload. The next preload awaits it, ignoring its
        /// outcome, so preload searches do not overlap in this method.
        /// </summary>
        private Task preloaderTask = Task.FromResult(false);

        /// <summary>
        /// Set by InitializeSearch and by the first selection of a real category. It gates
        /// SchedulePreload, so filter events raised during startup do not start searches.
        /// </summary>
        private bool isUserInteractionStarted;

        /// <summary>
        /// Waits for the previous preload, then runs a full search while the parameter filter panel
        /// shows a loading state. A newer search cancels this one through
        /// CancelPreviousSearchAndInitNext, and that cancellation is dropped silently. Any other
        /// failure message goes to the filter panel's ErrorText instead of a dialog.
        /// </summary>
        private async Task DoPreloadAsync()
        {
            await preloaderTask.IgnoreAllExceptions();
            try
            {
                Filters.ParameterFilters.IsLoading = true;
                Filters.ParameterFilters.ErrorText = null;
                preloaderTask = DoSearchAsync(searchMore: false);

                await preloaderTask;
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            catch (Exception exception)
            {
                Filters.ParameterFilters.ErrorText = exception.Message;
            }
            finally
            {
                Filters.ParameterFilters.IsLoading = false;
            }
        }

        /// <summary>
        /// Holds only real search results. Offsets, counts and column building use this collection.
        /// </summary>
        public ObservableCollectionEx<FoundPartViewModel> FoundParts { get; } = new ObservableCollectionEx<FoundPartViewModel>();

        /// <summary>
        /// The grid's source: the same parts as FoundParts, and when every result is loaded, one
        /// extra LastRowViewModel at the end.
        /// </summary>
        public ObservableCollectionEx<FoundPartViewModel> GridItemsSource { get; } = new ObservableCollectionEx<FoundPartViewModel>();

        /// <summary>
        /// One token source per search. CancelPreviousSearchAndInitNext cancels the current source
        /// and replaces it, so starting any search or facets reload cancels the running one.
        /// </summary>
        private CancellationTokenSource searchCancellation;

        private readonly object searchCancellationLockObj = new object();

        /// <summary>
        /// Captures the dispatcher of the constructing thread. Found-part additions and facet
        /// updates are marshalled to it, and it is shared through UiDispatcher and the interaction
        /// context.
        /// </summary>
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        private readonly IPartManager partManager = SupplyChainEntry.Instance.PartManager;

        /// <summary>
        /// Shared command registry. UpdateCommands and UpdateA365RestrictedCommands reassign its
        /// entries, and found parts reach it through the interaction context.
        /// </summary>
        private readonly IPartRequestCommandsProvider commandFactory = new PartActionsCommandProvider(ServiceFactory.Instance.GetDxpHelper());

        private bool embeddedCompareMode;

        /// <summary>
        /// Stays false until a facets result contains at least one filter group. Until then each
        /// result replaces the whole filter set; afterwards results are merged into the existing
        /// groups.
        /// </summary>
        private bool isFilterInitialized;

        /// <summary>
        /// True while LoadCategoriesAsync runs. OnCategorySelected reads it so the initial category
        /// selection neither clears the keyword nor schedules a preload.
        /// </summary>
        private bool isCategoriesLoadingInProgress;

        private CategoryViewModelFactory categoryFactory;

        private FilterGroupViewModelFactory filterFactory;

        private IEventManager eventManager;

        private bool filtersExpanded;

        private bool isFiltersPopupOpen;

        private const string ServerName = "PartSearch";

        /// <summary>
        /// Page size of the first request of a new search.
        /// </summary>
        private const int NumPartsOnSearch = 30;

        /// <summary>
        /// Page size of each following "search more" request; the offset comes from the number of
        /// parts already found.
        /// </summary>
        private const int NumPartsOnSearchMore = 30;

        /// <summary>
        /// The order of construction matters. settingsManager must exist before the column manager
        /// and InitializeFilters, which creates the recent-categories service from it. SearchBox
        /// must exist before InitializeFilters, because the keyword filter is seeded from
        /// SearchBox.Text.
        /// </summary>
        public PartSearchViewModel()
        {
            settingsManager = SettingsFactory.GetSettingsManager(SettingsComponentName, ServerName);
            columnSetManager = new ColumnSetManager(settingsManager);
            DragDropManager = new DragDropManager();
            StartDragDropCommand = new RelayCommand<IDragDropInfo>(StartDragDrop);
            MvvmMessenger = new Messenger(true, ActionReferenceType.WeakReference);
            SearchBox = new SearchBoxViewModel();
            SearchFilter = new SearchFilters();
            SearchCommand = new AsyncCommand(SearchCommandExecuteAsync);
            // Enabled only while MoreResultsAvailable is true; its setter raises CanExecuteChanged
            // for this command.
            SearchMoreCommand = new AsyncCommand(SearchMoreCommandExecuteAsync, () => MoreResultsAvailable);

            OpenNetworkActivitySettingsCommand = new SimpleCommand(ShowNetworkActivityDialog);
            SelectSuggestionCommand = new RelayCommand<object>(SelectSuggestionExecute);
            ToggleSearchFiltersShownCommand = new SimpleCommand(ToggleSearchFiltersShownExecute);
            // Disabled while there are no results, since the selector lists the columns built for
            // the found parts.
            SelectGridColumnsCommand = new SimpleCommand(ShowGridColumnsSelector, () => FoundParts.Any());
            SetupPreferencesCommand = new SimpleCommand(SetupPreferencesExecute);
            DownloadCommand = new AsyncCommand(DownloadFromContentVaultAsync, CanDownloadFromContentVault);
            RefreshCommand = new AsyncCommand(RefreshExecute);

            PlaceCommand = new AsyncCommand(PlaceExecuteAsync, PlaceCanExecute);
            OpenDatasheetCommand = new SimpleCommand(OpenDatasheetExecute, OpenDatasheetCanExecute);
            AcquireCommand = new SimpleCommand(Acquire, CanAcquire);

            // Filters is created here. Everything below that reads Filters, including the category
            // load started without awaiting, depends on this call coming first.
            InitializeFilters();
            LoadCategoriesAsync().Forget();
            preloaderRunner = new DeferredTaskRunner(DoPreloadAsync, PreloadDelayMsec);

            EmbeddedComparer = CompareViewModel.Create(isEmbedded: true);
            SelectedParts = new ObservableCollectionEx<FoundPartViewModel>();
            exportOperations = InitializeExportOperations();

            // Wraps the captured dispatcher for the benchmarks created by CreateUxBenchmark.
            uiDispatcher = new UiDispatcher(dispatcher);
            ReportIssueLinkViewModel = BuildReportIssueLink();
            // GetInteractionContext copies values such as SearchString, DialogMode and
            // CanSelectSupplyItem at the time of the call. The settings view model keeps the
            // construction-time values, while found parts get a fresh context for each page.
            Settings = new PartSearchSettingsViewModel(GetInteractionContext());
            IsNetworkActivityDisabled = !SupplyChainEntry.Instance.PartManager.IsNetworkActivityEnabled;
            CheckIsStartupMode();
            // Toggling between the short and full filter lists reloads the facets in the matching
            // mode.
            Filters.ParameterFilters.PropertyChanged += PartSearchViewModel_PropertyChanged;
        }

        /// <summary>
        /// Ignores every property change except ShowFullFiltersList.
        /// </summary>
        private void PartSearchViewModel_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ParameterFiltersViewModel.ShowFullFiltersList))
            {
                UpdateFacets();
            }
        }

        /// <summary>
        /// Reloads only the facets. It still cancels any running search through the shared token
        /// source. The chosen mode is stored in facetsRequestMode, so later facets requests keep
        /// it. The async overload returns here at its first pending await, so this finally runs
        /// before the facets arrive; the overload clears IsLoading again when they do.
        /// </summary>
        private void UpdateFacets()
        {
            try
            {
                Filters.ParameterFilters.IsLoading = true;
                var cancellationToken = CancelPreviousSearchAndInitNext();
                facetsRequestMode = Filters.ParameterFilters.ShowFullFiltersList ? FacetsSearchMode.ModifiedCategorySearch : FacetsSearchMode.CategorySearch;
                facetsRequest = CreateFacetsRequest();
                Task<SearchResult> facetsLoadTask = SearchManager.SearchAsync(facetsRequest, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                UpdateFacets(facetsLoadTask);
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                Filters.ParameterFilters.IsLoading = false;
            }
        }

        /// <summary>
        /// Gives the report link the active part's data and a text built on demand from category,
        /// keyword and filters. Each piece is null when empty, and concatenation treats null as an
        /// empty string. Example: category "Resistors" and keyword "10k" give 'Search parameters
        /// details: Category: "Resistors", search word: "10k", ' followed by a space. The link
        /// starts hidden.
        /// </summary>
        private ReportIssueLinkViewModel BuildReportIssueLink()
        {
            return new ReportIssueLinkViewModel(() => activePart?.Data, () => "Search parameters details: " + CreateCategoryDetailsString() + " " + CreateSearchWordString() +
                " " + CreateFiltersDetailsString(), isSearchResults: true) { IsVisible = false };
        }

        private void SetupPreferencesExecute()
        {
            DxpHelper.ShowSearchOptions();
        }

        /// <summary>
        /// Clears the helper cache before the command cache is reset and refilled in
        /// UpdateCommands. Each found part then rebuilds its own actions, and ActionCommands is
        /// notified so bindings read the first selected part's commands again.
        /// </summary>
        public void RefreshPartRequestActions()
        {
            DxpHelper.ResetCache();
            UpdateCommands();
            FoundParts.ForEach(part =>
            {
                part.UpdatePartRequestActions(false);
            });
            OnPropertyChanged(nameof(ActionCommands));
        }

        internal DragDropManager DragDropManager { get; }

        private IMessenger MvvmMessenger { get; }

        public ICommand StartDragDropCommand { get; }

        public ICommand SelectGridColumnsCommand { get; }

        public ICommand SetupPreferencesCommand { get; }

        public ICommand SelectSuggestionCommand { get; }

        public ICommand ToggleSearchFiltersShownCommand { get; }

        public ICommand RefreshCommand { get; }

        public ICommand DownloadCommand { get; }

        public AsyncCommand PlaceCommand { get; }

        public SimpleCommand OpenDatasheetCommand { get; }

        public SimpleCommand AcquireCommand { get; }

        private bool isBusy;

        /// <summary>
        /// Changing the busy state re-evaluates whether SearchCommand can run.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                SetAndRun(ref isBusy, value, () => { SearchCommand.RaiseCanExecuteChanged(); },
                    nameof(IsBusy));
            }
        }

        private bool dialogMode;

        /// <summary>
        /// IsDragDropAllowed is the negation of this flag, so it is notified together with it.
        /// </summary>
        public bool DialogMode
        {
            get => dialogMode;
            set
            {
                SetAndNotifyChangedProperties(ref dialogMode, value, nameof(DialogMode), nameof(IsDragDropAllowed));
            }
        }

        public bool IsCompactMode { get; set; }

        /// <summary>
        /// Together with DialogMode, decides whether busy state lasts until supplier links are
        /// loaded; see SetWorkingState.
        /// </summary>
        private bool canSelectSupplyItem;
        public bool CanSelectSupplyItem
        {
            get => canSelectSupplyItem;
            set
            {
                Set(ref canSelectSupplyItem, value, nameof(CanSelectSupplyItem));
            }
        }

        /// <summary>
        /// In this mode IsBusy stays true after the parts arrive and clears only when their
        /// supplier links are loaded.
        /// </summary>
        private bool IsSupplierLinkSelectionMode => DialogMode && CanSelectSupplyItem;

        public bool IsDragDropAllowed => !DialogMode;

        public IFoundPartsGridView GridView { get; set; }

        /// <summary>
        /// Flattens the selected supply items of every found part, not only of the selected rows.
        /// </summary>
        public IEnumerable<SupplyItemViewModel> SelectedSupplierLinks
        {
            get
            {
                return GetSelectedSupplierLinks();
            }
        }

        private bool isDetailsAvailable;

        public bool IsDetailsAvailable
        {
            get => isDetailsAvailable;
            set { Set(ref isDetailsAvailable, value, nameof(IsDetailsAvailable)); }
        }

        private FoundPartViewModel activePart;

        /// <summary>
        /// Assigning a part runs ActivatePart, which updates every row's active flag and the
        /// dependent commands.
        /// </summary>
        public FoundPartViewModel ActivePart
        {
            get => activePart;
            set
            {
                SetAndRun(ref activePart, value, () => ActivatePart(value), nameof(ActivePart));
            }
        }

        /// <summary>
        /// False when there is no active part or no request view model; true only when its commands
        /// report IsEnabled.
        /// </summary>
        public bool ShowActionsButton => activePart?.PartRequestViewModel?.Commands.IsEnabled == true;

        public ObservableCollectionEx<FoundPartViewModel> SelectedParts { get; }

        /// <summary>
        /// Taken from the first selected part, while ActivePart is the last one selected.
        /// </summary>
        public PartRequestCommandsViewModel ActionCommands => SelectedParts.FirstOrDefault()?.ActionCommands;

        private ObservableCollectionEx<ColumnViewModel> gridColumns;

        public ObservableCollectionEx<ColumnViewModel> GridColumns
        {
            get => gridColumns;
            private set
            {
                Set(ref gridColumns, value, nameof(GridColumns));
            }
        }

        /// <summary>
        /// Maps an attribute filter id to '|'-separated value ids. GetAttributeFilters appends
        /// these to every request, and CheckIsStartupMode treats any non-null set as selected
        /// filters, even an empty one.
        /// </summary>
        public IDictionary<string, string> InitialFiltersSet { get; set; }

        /// <summary>
        /// The last selected row becomes active. With more than one row selected, all of them go to
        /// the embedded comparer. Example: selecting three rows activates the third and compares
        /// all three; selecting one row resets the comparer. The report link is shown only when
        /// there is an active part and the feedback system is available.
        /// </summary>
        public void OnSelectionChanged()
        {
            ActivePart = SelectedParts.Count >= 1 ? SelectedParts.Last() : null;
            EmbeddedCompareMode = SelectedParts.Count > 1;

            if (EmbeddedCompareMode)
            {
                EmbeddedComparer.AssignItems(SelectedParts);
            }
            else
            {
                EmbeddedComparer.ResetItems();
            }

            ReportIssueLinkViewModel.IsVisible = ActivePart != null && partManager.IsFeedBackSystemAvailable;
        }

        /// <summary>
        /// Vault changes can change which restricted commands exist and whether acquire is
        /// possible, so both are refreshed before the rows update.
        /// </summary>
        public void OnVaultsUpdated()
        {
            UpdateA365RestrictedCommands();

            FoundParts.ForEach(part =>
            {
                part.OnVaultsUpdated();
            });
            OnPropertyChanged(nameof(ActionCommands));
            AcquireCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A logged-out portal gets a new exposure panel, and a login removes it. Every row then
        /// refreshes, using the same per-part handler as a vault update.
        /// </summary>
        public void OnPortalStatusChanged()
        {
            UpdateA365RestrictedCommands();

            A365ExposurePanel = DxpHelper.IsPortalLoggedIn() ? null : new A365ExposureViewModel();

            FoundParts.ForEach(part =>
            {
                part.OnVaultsUpdated();
            });
        }

        /// <summary>
        /// The factory cache is cleared before reassigning, so no command from an earlier state
        /// remains under these names.
        /// </summary>
        private void UpdateCommands()
        {
            commandFactory.ResetCache();
            commandFactory.AssignCommand(nameof(OpenDatasheetCommand), OpenDatasheetCommand);
            UpdateA365RestrictedCommands();
        }

        public FiltersViewModel Filters { get; private set; }

        /// <summary>
        /// Returns false when there is no active part, no selected preview source, or an empty or
        /// null source guid.
        /// </summary>
        private bool TryGetVaultGuid(out string vaultGuid)
        {
            vaultGuid = ActivePart?.SelectedPreviewSource?.SourceGuid;

            if (string.IsNullOrEmpty(vaultGuid))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds checks on the active part to CanAcquireByInitCommands. The guid found by
        /// TryGetVaultGuid is only used as a presence check here.
        /// </summary>
        private bool CanAcquire()
        {
            string guid;

            return DxpHelper.IsEnterpriseVaultConnected() && DxpHelper.IsContentVaultConnected() && ActivePart != null &&
                   ActivePart.ExistsInContentVault && TryGetVaultGuid(out guid);
        }

        /// <summary>
        /// The connection-only part of CanAcquire. It serves as the initial enabled state when the
        /// acquire command is assigned to the factory.
        /// </summary>
        private bool CanAcquireByInitCommands()
        {
            return DxpHelper.IsEnterpriseVaultConnected() && DxpHelper.IsContentVaultConnected();
        }

        /// <summary>
        /// Passes the vault guid, the selected component guid (null when no component is selected)
        /// and the part data to the helper. Without a vault guid nothing happens.
        /// </summary>
        private void Acquire()
        {
            string guid;

            if (TryGetVaultGuid(out guid))
            {
                ManufacturerPart manufactureParts = ActivePart?.Data;
                string componentGuid = ActivePart?.GetSelectedComponent()?.Guid;
                DxpHelper.Acquire(guid, componentGuid, manufactureParts);
            }
        }

        /// <summary>
        /// Defers to the active part's own place command, but only while the portal is logged in.
        /// With no active part it returns false.
        /// </summary>
        private bool PlaceCanExecute()
        {
            if (!DxpHelper.IsPortalLoggedIn())
            {
                return false;
            }

            return ActivePart?.PlaceCommand.CanExecute(null) ?? false;
        }

        /// <summary>
        /// With no active part, a completed task is returned so awaiting callers finish at once.
        /// </summary>
        private Task PlaceExecuteAsync()
        {
            return ActivePart?.PlaceCommand.ExecuteAsync(null) ?? Task.FromResult(true);
        }

        /// <summary>
        /// The panel's datasheet command mirrors the active part's command and is disabled when no
        /// part is active.
        /// </summary>
        private bool OpenDatasheetCanExecute()
        {
            return ActivePart?.OpenDatasheetCommand.CanExecute(null) ?? false;
        }

        private void OpenDatasheetExecute()
        {
            ActivePart?.OpenDatasheetCommand.Execute(null);
        }

        /// <summary>
        /// Lazily filters out parts without supply info. The sequence is evaluated again on each
        /// enumeration, so it reflects the current selection.
        /// </summary>
        private IEnumerable<SupplyItemViewModel> GetSelectedSupplierLinks()
        {
            return FoundParts.Where(part => part.SupplyInfo != null).SelectMany(item =>
                item.SupplyInfo.SelectedItems);
        }

        /// <summary>
        /// Iterates a snapshot of FoundParts. Every row's selection is reset, and only the given
        /// part ends up active; null deactivates all rows. The active flag is written only when it
        /// changes. The commands that depend on the active part are then re-evaluated.
        /// </summary>
        private void ActivatePart(FoundPartViewModel part)
        {
            foreach (var item in FoundParts.ToList())
            {
                item.ResetSelection();
                if (item != part && item.IsActive)
                {
                    item.IsActive = false;
                }
                else if (item == part && !item.IsActive)
                {
                    item.IsActive = true;
                }
            }

            PlaceCommand.RaiseCanExecuteChanged();
            OpenDatasheetCommand.RaiseCanExecuteChanged();
            AcquireCommand.RaiseCanExecuteChanged();

            OnPropertyChanged(nameof(ActionCommands));
            IsDetailsAvailable = part != null;

            OnPropertyChanged(nameof(ShowActionsButton));
        }

        /// <summary>
        /// Null drag information is ignored; otherwise the press starts drag tracking in
        /// DragDropManager.
        /// </summary>
        private void StartDragDrop(IDragDropInfo parameter)
        {
            if (parameter != null)
            {
                DragDropManager.LeftMouseButtonDown(parameter);
            }
        }

        /// <summary>
        /// Needs a connected content vault and a logged-in portal. All() is true for an empty
        /// selection, so the count check keeps download disabled when nothing is selected.
        /// </summary>
        private bool CanDownloadFromContentVault()
        {
            if (!DxpHelper.IsContentVaultConnected() || DXP.GlobalVars.Portal?.LoggedIn() != true)
            {
                return false;
            }

            var downloadPossible = SelectedParts.All(part => part.ExistsInContentVault);

            return SelectedParts.Count > 0 && downloadPossible;
        }

        /// <summary>
        /// Loads the selected component of every selected row concurrently under a wait cursor, and
        /// drops rows that yield none. One export call is made per vault. Example: components c1
        /// and c2 in vault X and c3 in vault Y give one call for X with two guids and one call for
        /// Y. ConfigureAwait(true) keeps the continuation and the cursor disposal on the captured
        /// context.
        /// </summary>
        private async Task DownloadFromContentVaultAsync()
        {
            IEnumerable<PlacementDescriptor> components;

            using (new WaitCursor())
            {
                var allComponents = await Task.WhenAll(SelectedParts.Select(part => part.LoadAndGetSelectedComponent())).ConfigureAwait(true);

                components = allComponents.Where(item => item != null);
            }

            var vaults = components.GroupBy(component => component.VaultGuid);

            foreach (var vault in vaults)
            {
                var vaultGuid = vault.Key;
                var guids = vault.Select(component => component.Guid);

                DxpHelper.ExportToZipFileCommand(vaultGuid, guids);
            }
        }

        public void NotifyPanelGotFocus()
        {
            SearchBox.Focus();
        }

        public PartSearchSettingsViewModel Settings { get; }

        private static void ShowSearchSettingsDialog()
        {
            ServiceFactory.Instance.GetDxpHelper().ShowSearchOptions();
        }

        private static void ShowNetworkActivityDialog()
        {
            ServiceFactory.Instance.GetDxpHelper().ShowNetworkActivityOptions();
        }

        /// <summary>
        /// Returns the first selected category id as text, or an empty string when none is
        /// selected. It is the key under which column sets are built and saved.
        /// </summary>
        private string GetCategoryIdForSettings()
        {
            return GetSelectedCategories().Select(id => id.ToString()).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Turns a part's supplier links into the presentation and summary shown for that part; see
        /// PresentPartAsync.
        /// </summary>
        private static readonly ISupplierLinksPresentationManager PresentationManager = ServiceFactory.Instance.GetSupplierLinksPresentationManager();

        private static readonly string[] MostPopularCategories = { "1268", "1093", "1156" };

        private static ISupplierPartManager SupplierManager => SupplyChainEntry.Instance.PartManager;

        private static ISupplyDataInserter SupplyDataInserter => ServiceFactory.Instance.GetSupplyDataInserter();

        /// <summary>
        /// Picks one part's entry out of the shared page batch. BatchGetSupplierLinksAsync adds an
        /// entry for every part it was given, so each part of the page finds its key.
        /// </summary>
        private static async Task<IList<SupplierPart>> GetPartSupplierLinksFromBatchAsync(Task<IDictionary<ManufacturerPart, IList<SupplierPart>>> batchTask, ManufacturerPart part)
        {
            var batch = await batchTask.ConfigureAwait(false);

            return batch[part];
        }

        /// <summary>
        /// Parts that already carry SupplierLinks reuse them. All others are resolved in one batch
        /// request, mapped back by id, and any part missing from the response gets an empty list.
        /// Example: A has links, B and C do not, and the response covers only B: A keeps its own, B
        /// gets the response entry, C gets an empty list. The request uses CancellationToken.None,
        /// so a newer search does not cancel it.
        /// </summary>
        private static async Task<IDictionary<ManufacturerPart, IList<SupplierPart>>> BatchGetSupplierLinksAsync(IList<ManufacturerPart> parts)
        {
            var result = new Dictionary<ManufacturerPart, IList<SupplierPart>>();
            var partsWithLinks = parts.Where(item => item.SupplierLinks != null).ToList();

            foreach (var part in partsWithLinks)
            {
                result[part] = part.SupplierLinks;
            }

            var otherItems = parts.Except(partsWithLinks).ToList();

            if (otherItems.Count > 0)
            {
                // The exception only arises when at least one part needs fetching; pages whose
                // parts all carry links never consult the manager.
                if (SupplierManager == null)
                {
                    throw new Exception("Supplier links are not available");
                }

                var idCache = otherItems.ToDictionarySkipDuplicates(item => item.Id, item => item);
                var request = BatchSupplierPartsRequest.FromManufacturerParts(otherItems.ToList());
                var response = await SupplierManager.GetSupplierPartsAsync(request, CancellationToken.None).ConfigureAwait(false);

                foreach (var pair in response.SupplierParts)
                {
                    var id = pair.Key.Id;
                    result[idCache[id]] = pair.Value;
                }

                foreach (var part in otherItems)
                {
                    if (!result.ContainsKey(part))
                    {
                        result.Add(part, new List<SupplierPart>());
                    }
                }
            }

            return result;
        }

        private static readonly IDxpHelper DxpHelper = ServiceFactory.Instance.GetDxpHelper();

        private static IPartSearch SearchManager => SupplyChainEntry.Instance.PartManager;

        /// <summary>
        /// UX benchmarks write to this logger, and their elapsed times also reach the property
        /// callbacks given to CreateUxBenchmark.
        /// </summary>
        private readonly IBenchmarkLogger benchmarkLogger = new BenchmarkLogger(new LoggerMock());

        /// <summary>
        /// Joins each filter group that has a selection as "name: breadcrumb" with "; ". Example:
        /// Resistance 10k and Tolerance 1% give 'filters: "Resistance: 10k; Tolerance: 1%", '.
        /// Returns null when nothing is selected.
        /// </summary>
        private string CreateFiltersDetailsString()
        {
            var selectedParameters = string.Join("; ",
                Filters.ParameterFilters.Groups.Where(x => x.HasSelected)
                    .Select(x => x.Name + ": " + x.SelectedFilterValue.BreadcrumpText)
                    .ToList());

            if (!string.IsNullOrEmpty(selectedParameters))
            {
                return "filters: \"" + selectedParameters + "\", ";
            }

            return null;
        }

        /// <summary>
        /// Wraps the selected category's breadcrumb, or returns null when it is empty, so the
        /// report text skips it.
        /// </summary>
        private string CreateCategoryDetailsString()
        {
            var result = Filters.CategoriesPanel.CategoriesCollection.SelectedFilterValue.BreadcrumpText;

            if (!string.IsNullOrEmpty(result))
            {
                return "Category: \"" + result + "\", ";
            }

            return null;
        }

        /// <summary>
        /// Returns null for an empty keyword, so the report text skips it.
        /// </summary>
        private string CreateSearchWordString()
        {
            if (!string.IsNullOrEmpty(Filters.SearchKeywordText))
            {
                return "search word: \"" + Filters.SearchKeywordText + "\", ";
            }

            return null;
        }

        /// <summary>
        /// Awaits the part's supplier links without returning to the UI context. The presentation
        /// manager then builds the presentation using the current presentation options, and the
        /// summary status returned alongside it goes into the SupplierData.
        /// </summary>
        private async Task<SupplierData> PresentPartAsync(ManufacturerPart part, Func<ManufacturerPart, Task<IList<SupplierPart>>> supplierLinksLoader)
        {
            var options = Settings.SearchSettings.PresentationOptions;

            var supplierLinks = await supplierLinksLoader(part).ConfigureAwait(false);
            SummaryStatus summaryStatus;
            return new SupplierData(PresentationManager.GetPresentationAndSummary(supplierLinks, options, out summaryStatus), summaryStatus);
        }

        public CompareViewModel EmbeddedComparer { get; }

        /// <summary>
        /// Set by OnSelectionChanged to true whenever more than one row is selected.
        /// </summary>
        public bool EmbeddedCompareMode
        {
            get
            {
                return embeddedCompareMode;
            }

            set
            {
                Set(ref embeddedCompareMode, value, nameof(EmbeddedCompareMode));
            }
        }

        private static IHasPartCategories CategoriesManager => SupplyChainEntry.Instance.PartManager;

        /// <summary>
        /// Derived from the root scope categories each time it is read; LoadCategoriesAsync raises
        /// a change once the tree is set.
        /// </summary>
        public IReadOnlyCollection<CategoryViewModel> StartupCategories
        {
            get { return AlnevioCategoryKind.GetStartupCategories(Filters.CategoriesPanel.CategoriesCollection.RootScopeCategories); }
        }

        /// <summary>
        /// Converts a tree node and its subtree recursively, with level equal to depth. Children
        /// are converted lazily when enumerated.
        /// </summary>
        private static CategoryValue Convert(CategoriesTreeItem item, int level)
        {
            var children = item.Children.Select(i => Convert(i, level + 1));

            return new CategoryValue(item.Id, item.Id.ToString(), level, item.Name, children);
        }

        /// <summary>
        /// Yields one synthetic root named "All" at level -1. The available categories sit under it
        /// at level 0, their children at level 1, and so on.
        /// </summary>
        private static IEnumerable<CategoryValue> BuildPartSearchCategoryTree(CategoriesTree categories)
        {
            var root = AlnevioCategoryKind.GetAvailableCategories(categories).Select(i => Convert(i, 0));

            yield return new CategoryValue(99999, "99999", -1, "All", root, null, hasIcon: true);
        }

        /// <summary>
        /// The loading flag is true for the whole block, including the await, and is cleared even
        /// on failure. A CategorySelected event raised here therefore neither clears the keyword
        /// nor schedules a preload. ConfigureAwait(true) keeps the panel updates on the UI context.
        /// </summary>
        private async Task LoadCategoriesAsync()
        {
            using (new TryFinally(() => isCategoriesLoadingInProgress = true, () => isCategoriesLoadingInProgress = false))
            {
                var treeItems = BuildPartSearchCategoryTree(await
                    CategoriesManager.GetCategoriesAsync().ConfigureAwait(true));

                Filters.CategoriesPanel.SetRootCategories(treeItems);
                Filters.CategoriesPanel.SelectFirstRootCategory();

                RaisePropertyChanged(nameof(StartupCategories));
            }
        }

        /// <summary>
        /// Drops categories marked IsSearchIgnoring and casts the ids to int. The list feeds both
        /// requests, the analytics scope and the settings key.
        /// </summary>
        private IReadOnlyCollection<int> GetSelectedCategories()
        {
            return Filters.CategoriesPanel.GetSelected().Where(category => !category.IsSearchIgnoring).Select(
                    c => (int)c.Id)
                .ToList();
        }

        /// <summary>
        /// The filter panel's selected filters come first, then one filter per InitialFiltersSet
        /// entry. Example: an entry "cap" with value "a|b" becomes filter id "cap" with checked
        /// values "a" and "b". Values are split on '|' only, so a value without '|' gives a single
        /// checked value.
        /// </summary>
        private IReadOnlyCollection<SelectedAttributeFilter> GetAttributeFilters()
        {
            var result = Filters.ParameterFilters.GetSelected().Select(AttributeFilterConverter.ConvertBackSelected)
                .ToList();

            if (InitialFiltersSet != null)
            {
                foreach (var kv in InitialFiltersSet)
                {
                    var id = kv.Key;
                    var values = kv.Value.Split('|');
                    result.Add(new SelectedAttributeFilter
                    {
                        Id = id,
                        ValuesSet = new AttributeFilterValuesSet
                        {
                            CheckedValues = values.Select(value => new AttributeFilterValue()
                            {
                                Id = value
                            }).ToList()
                        }
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Until the first non-empty result, each result replaces the whole filter set. After that,
        /// the selected state is applied first, then the groups that are not selected are replaced,
        /// and finally counts and values are updated from the same result.
        /// </summary>
        private void UpdateAttributeFilters(FacetedSearchResult result)
        {
            var filterGroups = AttributeFilterConverter.ConvertAll(result);
            if (!isFilterInitialized)
            {
                isFilterInitialized = filterGroups.Any();
                Filters.ParameterFilters.Set(filterFactory, filterGroups.Values);
                return;
            }

            Filters.ParameterFilters.SetSelected(AttributeFilterConverter.ConvertSelected(result));
            Filters.ParameterFilters.ReplaceNotSelected(filterFactory, filterGroups);
            Filters.ParameterFilters.Update(filterGroups);
        }

        private void UpdateCategoriesCounts(FacetedSearchResult result)
        {
        }

        /// <summary>
        /// Wires the three filter event names to their handlers. The keyword filter raises the same
        /// "KeywordFilterChanged" name it is given here. Categories are single-select, and range
        /// filters are limited to their extremes through the factory config.
        /// </summary>
        private void InitializeFilters()
        {
            var iconConverter = new PartSearchTextToIconConverter();

            eventManager = new EventManager();
            eventManager.RegisterEventHandler("KeywordFilterChanged", OnKeywordFilterChanged);
            eventManager.RegisterEventHandler("CategorySelected", OnCategorySelected);
            eventManager.RegisterEventHandler("ParameterFiltersChanged", OnParametersFiltersChanged);

            var parameterFilters = new ParameterFiltersViewModel
            {
                SearchPanelViewModel = this
            };
            var filterFactoryConfig = new FilterGroupViewModelFactoryConfig
            {
                LimitRangeExtremums = true
            };
            filterFactory = new FilterGroupViewModelFactory(eventManager, parameterFilters, filterFactoryConfig);
            categoryFactory = new CategoryViewModelFactory(eventManager, iconConverter);
            var categoryFilter = new CategoriesCollectionViewModel { IsMultiSelectMode = false };
            var categoriesPanel = new CategoriesPanelViewModel(categoryFilter, categoryFactory, eventManager);
            var textFilterPanel =
                new TextValueFilterViewModel(
                    eventManager,
                    new ParameterFilterValue(string.Empty, SearchBox.Text, EqualityCondition.Equal),
                    "KeywordFilterChanged");
            // Clicking the keyword breadcrumb puts the keyword back into the search box.
            textFilterPanel.BreadCrumpClicked += TextValueFilter_BreadCrumpClicked;

            Filters = new FiltersViewModel(
                categoriesPanel,
                parameterFilters,
                textFilterPanel,
                eventManager);
            Filters.CategoriesPanel.SetRecentCategoryService(new RecentCategoriesService(settingsManager, MostPopularCategories));
        }

        /// <summary>
        /// Sets the box text through SetTextProgrammatically and focuses it; no search is started
        /// here.
        /// </summary>
        private void TextValueFilter_BreadCrumpClicked(string keyword)
        {
            SearchBox.SetTextProgrammatically(keyword);
            SearchBox.Focus();
        }

        /// <summary>
        /// The first selection of a category that is not ignored starts user interaction. Parameter
        /// filters are reset on every category change. Outside the initial load, the keyword is
        /// cleared in both the filter and the box and a preload is scheduled without awaiting it.
        /// Recent categories are updated in both cases.
        /// </summary>
        private System.Threading.Tasks.Task OnCategorySelected()
        {
            var selectedFilterValues = GetSelectedCategories();
            if (!isUserInteractionStarted && selectedFilterValues.Count > 0)
            {
                this.isUserInteractionStarted = true;
            }

            Filters.ParameterFilters.Reset();
            if (!this.isCategoriesLoadingInProgress)
            {
                Filters.SearchKeywordFilter.Text = string.Empty;
                this.SearchBox.SetTextProgrammatically(string.Empty);
                _ = this.SchedulePreload();
            }

            Filters.CategoriesPanel.UpdateRecentCategoriesChange();
            return Task.FromResult(false);
        }

        /// <summary>
        /// Every parameter filter change goes through the preload delay rather than searching at
        /// once.
        /// </summary>
        private System.Threading.Tasks.Task OnParametersFiltersChanged()
        {
            return this.SchedulePreload();
        }

        /// <summary>
        /// Only clearing the keyword schedules a preload; a non-empty keyword is searched through
        /// SearchCommand instead.
        /// </summary>
        private System.Threading.Tasks.Task OnKeywordFilterChanged()
        {
            if (string.IsNullOrEmpty(Filters.SearchKeywordText))
            {
                return this.SchedulePreload();
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// In compact mode the filters open as a popup instead of expanding the panel.
        /// </summary>
        public void ExpandFiltersPanel()
        {
            if (IsCompactMode)
            {
                IsFiltersPopupOpen = true;
                return;
            }

            FiltersExpanded = true;
        }

        public bool FiltersExpanded
        {
            get => filtersExpanded;
            set
            {
                Set(ref filtersExpanded, value, nameof(FiltersExpanded));
            }
        }

        public bool IsFiltersPopupOpen
        {
            get => isFiltersPopupOpen;
            set
            {
                Set(ref isFiltersPopupOpen, value, nameof(IsFiltersPopupOpen));
            }
        }

        /// <summary>
        /// Resolved from the local service container on each access and may be null, which
        /// InitializeSearch allows for.
        /// </summary>
        private IHighlightService HighlightService => ServiceContainer.GetService<IHighlightService>(ServiceSearchMode.PreferLocal);

        public event EventHandler<WorkingStateChangedEventArgs> WorkingStateChanged;

        public ParameterGrouping ParameterGrouping
        {
            get => parameterGrouping;
            private set
            {
                Set(ref parameterGrouping, value, nameof(ParameterGrouping));
            }
        }

        public SearchBoxViewModel SearchBox { get; }

        private string SearchString
        {
            get { return Filters.SearchKeywordText; }
            set { Filters.SearchKeywordText = value; }
        }

        public SearchFilters SearchFilter { get; }

        public AsyncCommand SearchCommand { get; }

        public AsyncCommand SearchMoreCommand { get; }

        public ICommand OpenNetworkActivitySettingsCommand { get; }

        private bool moreResultsAvailable;

        /// <summary>
        /// Changing this re-evaluates SearchMoreCommand, so the "more" action is enabled only while
        /// results remain.
        /// </summary>
        public bool MoreResultsAvailable
        {
            get => moreResultsAvailable;
            set
            {
                SetAndRun(ref moreResultsAvailable, value, SearchMoreCommand.RaiseCanExecuteChanged,
                    nameof(MoreResultsAvailable));
            }
        }

        public bool ShowMetrics => false;

        private bool notFound;

        public bool NotFound
        {
            get => notFound;
            set
            {
                Set(ref notFound, value, nameof(NotFound));
            }
        }

        private int totalResults;

        /// <summary>
        /// The setter shows the total every time, even when the value is unchanged.
        /// InitializeSearch hides it at the start of each new search.
        /// </summary>
        public int TotalResults
        {
            get => totalResults;
            set
            {
                Set(ref totalResults, value, nameof(TotalResults));
                TotalResultsVisible = true;
            }
        }

        private bool totalResultsVisible;

        public bool TotalResultsVisible
        {
            get => totalResultsVisible;
            set
            {
                Set(ref totalResultsVisible, value, nameof(TotalResultsVisible));
            }
        }

        private string errorText;

        public string ErrorText
        {
            get => errorText;
            set { Set(ref errorText, value, nameof(ErrorText)); }
        }

        private long? serverSearchTimeElapsed;

        /// <summary>
        /// Server time of the main request, set by the benchmark in GetSearchResultAsync.
        /// </summary>
        public long? ServerSearchTimeElapsed
        {
            get
            {
                return serverSearchTimeElapsed;
            }

            set
            {
                SetAndNotifyChangedProperties(ref serverSearchTimeElapsed, value, nameof(ServerSearchTimeElapsed),
                    nameof(ServerTotalTimeElapsed));
            }
        }

        /// <summary>
        /// Total search time minus server time, and null while either is null. Example: 900 ms
        /// total and 650 ms server give 250 ms.
        /// </summary>
        public long? UiUpdateTimeElapsed => TotalSearchTimeElapsed - ServerTotalTimeElapsed;

        public long? ServerTotalTimeElapsed => serverSearchTimeElapsed;

        private long? totalSearchTimeElapsed;

        /// <summary>
        /// Set by the benchmark around the whole of DoSearchAsync.
        /// </summary>
        public long? TotalSearchTimeElapsed
        {
            get
            {
                return totalSearchTimeElapsed;
            }

            set
            {
                SetAndNotifyChangedProperties(ref totalSearchTimeElapsed, value, nameof(TotalSearchTimeElapsed),
                    nameof(UiUpdateTimeElapsed));
            }
        }

        private bool isLoadingNextPage;

        /// <summary>
        /// Also notifies IsBusy, so bindings on both refresh while a page is loading.
        /// </summary>
        public bool IsLoadingNextPage
        {
            get { return isLoadingNextPage; }
            private set 
            { 
                SetAndNotifyChangedProperties(ref isLoadingNextPage, value, nameof(IsLoadingNextPage), nameof(IsBusy)); }
        }

        private bool isStartupViewVisible;

        public bool IsStartupViewVisible
        {
            get => isStartupViewVisible;
            set
            {
                Set(ref isStartupViewVisible, value, nameof(IsStartupViewVisible));
            }
        }

        private bool isNetworkActivityDisabled;

        public bool IsNetworkActivityDisabled
        {
            get => isNetworkActivityDisabled;
            set
            {
                Set(ref isNetworkActivityDisabled, value, nameof(IsNetworkActivityDisabled));
            }
        }

        public ReportIssueLinkViewModel ReportIssueLinkViewModel { get; }

        private FacetedSearchRequest searchRequest;

        private FacetedSearchRequest facetsRequest;

        private readonly UiDispatcher uiDispatcher;

        /// <summary>
        /// Moves any text in the search box into the keyword filter and clears the box. When the
        /// box is empty, the existing keyword is searched again. Cancellation of the search is
        /// swallowed.
        /// </summary>
        private Task SearchCommandExecuteAsync()
        {
            if (!string.IsNullOrEmpty(SearchBox.Text))
            {
                SearchString = SearchBox.Text;
                SearchBox.Text = string.Empty;
            }

            return DoSearchAsync(false).IgnoreCancellation();
        }

        /// <summary>
        /// A change of the part provider set surfaces as PartProvidersChangedException. A
        /// confirmation then asks whether to run a new full search, which starts only on Yes.
        /// </summary>
        private async Task SearchMoreCommandExecuteAsync()
        {
            var newPartsLoaded = false;
            try
            {
                await DoSearchAsync(searchMore: true).IgnoreCancellation().ConfigureAwait(true);
            }
            catch (PartProvidersChangedException)
            {
                //Filtering and sorting values are lost on new search
                //User must know about it and that's why we ask to start the new search
                newPartsLoaded = true;
            }

            if (newPartsLoaded && MessageBox.ConfirmNoYes("Part Providers set was changed, do you want to start a new search?", "Confirm", null))
            {
                await SearchCommandExecuteAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Public entry point. It can reset all filters and select the first root category before
        /// setting the keyword.
        /// </summary>
        public void Search(string keyword, bool resetFilters = false)
        {
            if (resetFilters)
            {
                Filters.ResetCommand.Execute(null);
                Filters.CategoriesPanel.SelectFirstRootCategory();
            }

            SearchString = keyword;

            //calling Async method in sync one (without awaiting) because of performance issues
            //all operations after Search method calling must be finished faster, otherwise issues with sorting and filtering appears
            SearchCommandExecuteAsync();
        }

        /// <summary>
        /// The central search flow. Analytics and UX benchmark scopes wrap everything. The previous
        /// search is cancelled, the requests are built, the keyword is added to history, the main
        /// page is awaited, facets are started on new searches only, and the result is processed.
        /// Cancellation and provider-change exceptions are rethrown for callers. Other errors are
        /// shown, and on a new search they clear the grid and columns.
        /// </summary>
        private async Task DoSearchAsync(bool searchMore)
        {
            using (TrackSearch(searchMore))
            using (CreateUxBenchmark(nameof(DoSearchAsync), value => TotalSearchTimeElapsed = value))
            {
                IList<Exception> exceptions = null;
                var partsProcessed = false;

                IsLoadingNextPage = true;
                try
                {
                    CheckIsStartupMode();

                    var cancellationToken = CancelPreviousSearchAndInitNext();
                    // The token is new, so this throws only if another search replaced it between
                    // creation and this check.
                    cancellationToken.ThrowIfCancellationRequested();

                    InitializeSearch(searchMore);

                    SearchHistoryService.GetSearchHistoryService(SearchModuleType.PartSearch).AddSearchStringToTheHistory(SearchString);

                    var searchResult = await GetSearchResultAsync(cancellationToken).ConfigureAwait(true);
                    // Partial failures do not stop the search; FinalizeSearch shows them after the
                    // results are in.
                    exceptions = searchResult.PartialExceptions;
                    cancellationToken.ThrowIfCancellationRequested();

                    Task<SearchResult> facetsLoadTask = null;
                    if (!searchMore)
                    {
                        //we are not waiting end of this task
                        facetsLoadTask = SearchManager.SearchAsync(facetsRequest, cancellationToken);
                    }

                    cancellationToken.ThrowIfCancellationRequested();
                    // The category id is read after the await, so the columns follow the category
                    // selected when processing starts.
                    ProcessSearchResult(searchResult, facetsLoadTask, searchMore, GetCategoryIdForSettings());
                    partsProcessed = true;
                }
                catch (PartProvidersChangedException)
                {
                    throw;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    this.ErrorText = exception.Message;
                    ExceptionHelper.ShowException(exception);

                    if (!searchMore)
                    {
                        this.FoundParts.Clear();
                        GridItemsSource.Clear();
                        GridColumns?.Clear();
                    }

                    // Failures leave the total at 0 and disable "search more", including on a
                    // failed page.
                    TotalResults = 0;
                    this.MoreResultsAvailable = false;
                }
                finally
                {
                    // FinalizeSearch runs on every outcome. When parts were never processed, no
                    // supplier links will load, so the supplier-link finish state is signalled
                    // here to clear busy in supplier-link selection mode.
                    FinalizeSearch(searchMore, exceptions);
                    if (!partsProcessed)
                    {
                        SetWorkingState(WorkingState.FinishLoadSupplierLinks);
                    }
                    IsLoadingNextPage = false;
                    CheckIsStartupMode();
                }
            }
        }

        /// <summary>
        /// Shows the startup view only when there is no keyword, no category other than the root,
        /// no selected parameter filter and no InitialFiltersSet. A null selected category compares
        /// as not false, so it counts as no category. Called both before and after each search.
        /// </summary>
        private void CheckIsStartupMode()
        {
            bool hasKeyword = !string.IsNullOrEmpty(Filters?.SearchKeywordText);

            bool hasSelectedCategory = ((Filters?.CategoriesPanel?.CategoriesCollection?.SelectedFilterValue?.IsRoot) == false);

            bool hasFiltersSelected = (Filters?.ParameterFilters?.HasSelected == true) || (InitialFiltersSet != null);

            IsStartupViewVisible = !hasKeyword && !hasSelectedCategory && !hasFiltersSelected;

        }

        /// <summary>
        /// Marks user interaction as started and enters the busy state. A new search clears the
        /// results and selection and builds both requests from the filters as they are now. "Search
        /// more" only resets the page size on the existing request, so it relies on an earlier full
        /// search having created it.
        /// </summary>
        private void InitializeSearch(bool searchMore)
        {
            isUserInteractionStarted = true;
            SetWorkingState(WorkingState.StartLoadParts);

            ErrorText = null;

            MoreResultsAvailable = false;
            this.SearchBox.IsSuggestionsShown = false;
            if (!searchMore)
            {
                this.FoundParts.Clear();
                GridItemsSource.Clear();
                SelectedParts.Clear();
                TotalResultsVisible = false;

                //Make the requests here so filters are in the state before the user clicked Search
                CreateSearchRequests(NumPartsOnSearch, out searchRequest, out facetsRequest);

                HighlightService?.Clear();
                Filters.ParameterFilters.IsLoading = true;
            }
            else
            {
                this.searchRequest.Size = NumPartsOnSearchMore;
            }

            // The offset is the number of parts already found: 0 after the clear on a new search,
            // 30 for the second page, 60 for the third.
            searchRequest.Offset = FoundParts.Count;
        }

        /// <summary>
        /// Adds the page to both collections on the dispatcher, builds columns, selects a default
        /// row and applies facets when present. Example: a total of 75 makes "more" available at 30
        /// and 60 parts but not at 75, where the last row is added. When every part's supplier
        /// links finish loading, the supplier-link finish state is signalled.
        /// </summary>
        private void ProcessSearchResult(SearchResult result, Task<SearchResult> facetsLoadTask, bool searchMore, string categoryId)
        {
            GroupParameters(result, searchMore);
            List<FoundPartViewModel> parts = CreateFoundPartViewModels(result.ManufacturerParts);
            FoundParts.AddRange(parts, dispatcher);
            GridItemsSource.AddRange(parts, dispatcher);
            SetupColumns(searchMore, categoryId);
            SetSelectedPart();
            if (facetsLoadTask != null)
            {
                UpdateFacets(facetsLoadTask);
            }
            TotalResults = result.TotalFound;
            MoreResultsAvailable = FoundParts.Count < result.TotalFound;

            AddOrRemoveSpecialLastRow();

            Task.WhenAll(parts.Select(part => part.LoadSupplierLinks()))
                .ContinueWith(_ => SetWorkingState(WorkingState.FinishLoadSupplierLinks));
        }

        /// <summary>
        /// Selects the first part only when nothing is selected, so a selection made before "search
        /// more" stays.
        /// </summary>
        private void SetSelectedPart()
        {
            if (FoundParts.Count > 0 && SelectedParts.Count == 0)
            {
                SelectedParts.Add(FoundParts.FirstOrDefault());
            }
        }

        /// <summary>
        /// Columns are rebuilt when none exist, or on a new search whose category key differs from
        /// the one stored on the first column. "Search more" pages keep the existing columns.
        /// </summary>
        private void SetupColumns(bool searchMore, string categoryId)
        {
            if (GridColumns == null || !GridColumns.Any() || (!searchMore && GridColumns[0].CategoryId != categoryId))
            {
                GridColumns = columnSetManager.BuildGridColumns(categoryId, GridColumns, this.FoundParts, ParameterGrouping);
            }
        }

        /// <summary>
        /// A page with parameter groups during "search more" merges them into the current grouping.
        /// Otherwise the grouping is replaced from the result.
        /// </summary>
        private void GroupParameters(SearchResult result, bool searchMore)
        {
            if (searchMore && result.ParameterGroups != null)
            {
                ParameterGrouping.Merge(result.ParameterGroups);
            }
            else
            {
                ParameterGrouping = GetParameterGrouping(result);
            }
        }

        /// <summary>
        /// Awaits the facets away from the UI context, then applies only faceted results, on the
        /// dispatcher at background priority. Failures, including cancellation by a newer search,
        /// are swallowed. The filter panel's loading state is cleared on every path.
        /// </summary>
        private async void UpdateFacets(Task<SearchResult> facetsLoadTask)
        {
            try
            {
                var facetsResult = await facetsLoadTask.ConfigureAwait(false);
                if (facetsResult is FacetedSearchResult detailedResult)
                {
                    await dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        UpdateAttributeFilters(detailedResult);
                        UpdateCategoriesCounts(detailedResult);
                    }));
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                Filters.ParameterFilters.IsLoading = false;
            }
        }

        /// <summary>
        /// NotFound is only recomputed for a new search, so an empty later page does not mark the
        /// search as not found.
        /// </summary>
        private void FinalizeSearch(bool searchMore, IEnumerable<Exception> exceptions)
        {
            if (!searchMore)
            {
                NotFound = FoundParts.Count == 0;
            }

            SetWorkingState(WorkingState.FinishLoadParts);
            if (exceptions != null)
            {
                ExceptionHelper.ShowExceptions(exceptions.ToList());
            }
        }

        /// <summary>
        /// Busy is set when parts start loading. Outside supplier-link selection mode it clears
        /// once parts finish; in that mode it waits for the supplier links. WorkingStateChanged is
        /// raised for every state, whether or not busy changed.
        /// </summary>
        private void SetWorkingState(WorkingState state)
        {
            switch (state)
            {
                case WorkingState.StartLoadParts:
                    IsBusy = true;
                    break;
                case WorkingState.FinishLoadParts:
                    if (!IsSupplierLinkSelectionMode)
                    {
                        IsBusy = false;
                    }

                    break;

                case WorkingState.FinishLoadSupplierLinks:
                    if (IsSupplierLinkSelectionMode)
                    {
                        IsBusy = false;
                    }

                    break;
            }

            WorkingStateChanged?.Invoke(this, new WorkingStateChangedEventArgs(state));
        }

        /// <summary>
        /// The main request asks for no facets and one page of parts. The facets request comes from
        /// CreateFacetsRequest with the same criteria, so both describe the same filter state.
        /// </summary>
        private void CreateSearchRequests(int pageSize, out FacetedSearchRequest mainRequest, out FacetedSearchRequest facetsRequest)
        {
            var categoryIds = GetSelectedCategories();
            var selectedFiltersCollection = GetAttributeFilters();
            var keyWord = SearchString;
            var filter = SearchFilter;

            mainRequest = new FacetedSearchRequest
            {
                FacetsSearchMode = FacetsSearchMode.None,
                Size = pageSize,
                SearchData = keyWord,
                Categories = categoryIds,
                AttributeFilters = selectedFiltersCollection,
                Filters = filter,
            };
            facetsRequest = CreateFacetsRequest();
        }

        /// <summary>
        /// Starts as CategorySearch; UpdateFacets() switches it to the modified mode while the full
        /// filter list is shown, and later requests keep that choice.
        /// </summary>
        private FacetsSearchMode facetsRequestMode = FacetsSearchMode.CategorySearch;

        /// <summary>
        /// Size 0 asks the search manager for facets without any parts.
        /// </summary>
        private FacetedSearchRequest CreateFacetsRequest()
        {
            var facetsRequest = new FacetedSearchRequest
            {
                FacetsSearchMode = facetsRequestMode,
                Size = 0,
                SearchData = SearchString,
                Categories = GetSelectedCategories(),
                AttributeFilters = GetAttributeFilters(),
                Filters = SearchFilter
            };
            return facetsRequest;
        }

        /// <summary>
        /// Copies the search context from the response onto searchRequest, so the next "search
        /// more" page continues the same server-side search. The benchmark reports the server time.
        /// </summary>
        private async Task<SearchResult> GetSearchResultAsync(CancellationToken cancellationToken)
        {
            using (CreateUxBenchmark(nameof(GetSearchResultAsync), value => ServerSearchTimeElapsed = value))
            {
                cancellationToken.ThrowIfCancellationRequested();
                var result = await SearchManager.SearchAsync(searchRequest, cancellationToken).ConfigureAwait(false);
                searchRequest.SearchContext = result.SearchContext;
                cancellationToken.ThrowIfCancellationRequested();

                return result;
            }
        }

        /// <summary>
        /// Bundles the panel state and services every found part needs; the plain values inside are
        /// taken at the time of the call.
        /// </summary>
        private PartSearchInteractionContext GetInteractionContext()
        {
            return new PartSearchInteractionContext(
                SearchString,
                this,
                DragDropManager,
                CanSelectSupplyItem,
                DialogMode,
                MvvmMessenger,
                ParameterGrouping,
                DownloadCommand,
                exportOperations,
                commandFactory,
                dispatcher,
                A365ExposurePanel);
        }

        /// <summary>
        /// Starts one batch supplier-link task per page and shares it. Each part's loader awaits
        /// the same task and takes its own entry, so there is one request per page rather than one
        /// per part.
        /// </summary>
        private List<FoundPartViewModel> CreateFoundPartViewModels(IList<ManufacturerPart> parts)
        {
            var context = GetInteractionContext();
            var batchTask = BatchGetSupplierLinksAsync(parts);

            return parts.Select(item => CreateFoundPart(
                item,
                context,
                part => GetPartSupplierLinksFromBatchAsync(batchTask, part)
                )
            ).ToList();
        }

        /// <summary>
        /// Presentation is deferred in a lambda and runs only when the part loads its supplier
        /// links. The grid view subscribes to the new part when a view is attached.
        /// </summary>
        private FoundPartViewModel CreateFoundPart(
            ManufacturerPart part,
            PartSearchInteractionContext context,
            Func<ManufacturerPart, Task<IList<SupplierPart>>> supplierLinksLoader
                )
        {
            var foundPart = new FoundPartViewModel(
                                    part,
                                    context,
                                    () => PresentPartAsync(part, supplierLinksLoader));

            GridView?.Subscribe(foundPart);

            return foundPart;
        }

        /// <summary>
        /// A result without parameter groups gives an empty grouping rather than null, so later
        /// merges have a target.
        /// </summary>
        private ParameterGrouping GetParameterGrouping(SearchResult result)
        {
            if (result.ParameterGroups == null)
            {
                return ParameterGrouping.CreateEmpty();
            }

            var parameterGrouping = new ParameterGrouping
            {
                Groups = result.ParameterGroups
            };
            return parameterGrouping;
        }

        private ParameterGrouping parameterGrouping;

        /// <summary>
        /// The argument is only checked for null; the suggestion actually used is the current item
        /// of the Suggestions default view. Items that are not suggestions or cannot be selected
        /// are ignored. Failures are swallowed because this is an async void handler.
        /// </summary>
        private async void SelectSuggestionExecute(object args)
        {
            if (args == null)
            {
                return;
            }

            try
            {
                if (!(CollectionViewSource.GetDefaultView(SearchBox.Suggestions).CurrentItem is ISuggestionItem selectedSuggestion && selectedSuggestion.CanSelect))
                {
                    return;
                }

                SearchBox.IsSuggestionsShown = false;
                SearchBox.SetTextProgrammatically(selectedSuggestion.ToString());
                await SearchCommandExecuteAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void ToggleSearchFiltersShownExecute()
        {
            SearchBox.IsSearchFiltersShown = !SearchBox.IsSearchFiltersShown;
        }

        /// <summary>
        /// Lists the columns in SortIndex order, with reordering allowed. If the dialog is
        /// cancelled nothing changes; otherwise the result is saved under the current category key.
        /// </summary>
        private void ShowGridColumnsSelector()
        {
            var columnViewModels = new List<ColumnDisplayViewModel>();
            foreach (var column in GridColumns.OrderBy(x => x.SortIndex))
            {
                columnViewModels.Add(new ColumnDisplayViewModel { DisplayName = column.DisplayName, IsVisible = column.IsVisible, Origin = column });
            }

            var viewModel = new SelectColumnsViewModel(columnViewModels) { IsReorderAllowed = true };
            if (!SelectColumns.ShowDialog(viewModel, new HelpWindowDecorator("PartSearch", null, null), null, true))
            {
                return;
            }

            columnSetManager.UpdateColumns(GetCategoryIdForSettings(), viewModel.ColumnsSource);
        }

        /// <summary>
        /// The lock makes cancelling the old source and installing the new one one step, so two
        /// callers cannot both keep a live token.
        /// </summary>
        private CancellationToken CancelPreviousSearchAndInitNext()
        {
            lock (searchCancellationLockObj)
            {
                searchCancellation?.Cancel();
                searchCancellation = new CancellationTokenSource();
                return searchCancellation.Token;
            }
        }

        /// <summary>
        /// Appends " UX Operation" to the description; postAction receives the elapsed value.
        /// </summary>
        private Benchmark CreateUxBenchmark(string description, Action<long> postAction)
        {
            return new Benchmark(benchmarkLogger, uiDispatcher, description + " UX Operation", postAction);
        }

        /// <summary>
        /// Repeats a full search with the current keyword and filters, without reading the search
        /// box text.
        /// </summary>
        private Task RefreshExecute()
        {
            return this.DoSearchAsync(searchMore: false).IgnoreCancellation();
        }

        /// <summary>
        /// Add or remove the additional grid row only visible in PartSearch.
        /// </summary>
        private void AddOrRemoveSpecialLastRow()
        {
            // The special row is not managed while the startup view is shown.
            if (this.IsStartupViewVisible)
            {
                return;
            }

            // The row is added only when every result is loaded, for example 75 of 75, and only if
            // one is not already present. Otherwise any existing row is removed.
            if (this.FoundParts.Count == this.totalResults)
            {
                FoundPartViewModel lastRowPartSearch =
                    this.GridItemsSource.LastOrDefault(i => i.IsLastRow);

                if (lastRowPartSearch == null)
                {
                    this.GridItemsSource.Add(new LastRowViewModel(this));

                }

                if (this.ReportIssueLinkViewModel == null)
                {
                    this.BuildReportIssueLink();
                }

                // Showing the full result list also shows the report link.
                this.ReportIssueLinkViewModel.IsVisible = true;
            }
            else
            {
                this.RemovePartSearchLastRow();
            }
        }

        /// <summary>
        /// Remove the special row visible in Part Search at the end of the grid.
        /// </summary>
        private void RemovePartSearchLastRow()
        {
            // Only the last row marked IsLastRow is removed; FoundParts never contains it.
            var found = this.GridItemsSource.LastOrDefault(i => i.IsLastRow);
            if (found != null)
            {
                this.GridItemsSource.Remove(found);
            }
        }

        /// <summary>
        /// Used with ServerName to look up the settings manager in the constructor.
        /// </summary>
        private const string SettingsComponentName = "PartSearchPanel";

        private const string SettingsServerName = "PartSearch";

        private readonly ISettingsManager settingsManager;

        private readonly ColumnSetManager columnSetManager;

        private IServiceContainer serviceContainer;

        /// <summary>
        /// Created on first access and reused afterwards. The explicit ISupportServices member
        /// returns the same container.
        /// </summary>
        protected IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;
    }
}
