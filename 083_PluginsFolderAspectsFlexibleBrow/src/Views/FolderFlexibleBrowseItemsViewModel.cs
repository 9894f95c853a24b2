/*
 * Drives a WPF grid that lists the items of a vault folder, page by page, through an injected
 * search service. SetState builds a search request for the chosen vault and folder and keeps it in
 * lastSearchRequest. The service's page events then feed HandleSearchManagerLoadedData and
 * ProcessSearchResult, which fill Items, rebuild Columns from the parameters found and restore the
 * selection. Sorting, next-page loading and reloads after vault notifications each clone or
 * replace lastSearchRequest before loading, because incoming page events are matched only against
 * that request. Explicit interface methods let the grid ask this model for unbound cell values,
 * display text, client-side sort order and decimal filter text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using DevExpress.Data;
using Plugins.AdvancedSearch.Wpf;
using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Managers;
using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models;
using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Properties;
using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.ViewModels;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Controls;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Licensing;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Managers.FolderCache;
using VaultExplorer.Common.Services;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Classes;
using VaultExplorer.Common.Wpf.Commands;
using VaultExplorer.Common.Wpf.Interfaces;
using VaultExplorer.Common.Wpf.ViewModels;
using VaultExplorer.Common.Wpf.ViewModels.Columns;
using VaultExplorer.Datalayer.Entities;
using VaultExplorer.Datalayer.Services.ItemsSearch;

namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Views
{
    using DXP = Rt_EDMS;
    using EDP = EDP;
    /// <summary>
    /// This is a view model for <see cref="FlexibleBrowseItemsView"/> control.
    /// </summary>
#pragma warning disable S3881
    internal sealed class FolderFlexibleBrowseItemsViewModel : FolderAspectViewModelBase, ICustomSortHandler,
        ICustomUnboundColumnDataHandler, ICustomColumnDisplayTextProvider, IDecimalColumnFilterDataHandler,
        IRefreshable
    {
#pragma warning restore S3881
        /// <summary>
        /// Compile-time switch for the Logger.DebugIf calls below; while false those debug messages
        /// are never written.
        /// </summary>
        private const bool DeepDiagnosticsOn = false;

        /// <summary>
        /// Maps grid field names to the names stored in user preferences; visibilityToFieldMap is
        /// the reverse map, used when saved names are read back.
        /// </summary>
        private static readonly IDictionary<string, string> fieldToVisibilityMap =
            ColumnNameProvider.GetFieldToVisibilityNameMap();

        private static readonly IDictionary<string, string> visibilityToFieldMap =
            ColumnNameProvider.GetVisibilityToFieldNameMap();

        /// <summary>
        /// Field names of the columns shown when a folder has no saved layout;
        /// defaultVisibleColumnNames holds the same list translated to preference names, as the
        /// preferences service expects.
        /// </summary>
        private static readonly List<string> defaultVisibleColumnFieldNames = new List<string>
            { "HRID", "State", "Comment", "Description" };

        private static readonly List<string> defaultVisibleColumnNames =
            ColumnNameProvider.TranslateNames(defaultVisibleColumnFieldNames, fieldToVisibilityMap).ToList();

        /// <summary>
        /// Shared string comparer used by CompareParameters when either value has no valid numeric
        /// form.
        /// </summary>
        private static readonly AlphaNumericComparator comparator = new AlphaNumericComparator();
        private readonly DXP.IParameterValueConvertorFactory parameterValueConverter;

        /// <summary>
        /// Ordered field names the grid should show, with 1-based visible indexes; column 0 is
        /// always reserved for iconColumn. UpdateColumns uses this list, together with
        /// activeGrouping, to decide which cached columns enter Columns.
        /// </summary>
        private readonly List<ColumnVisibilityViewModel> visibleColumnsLocalPreferences =
            new List<ColumnVisibilityViewModel>();

        /// <summary>
        /// Grouped columns in GroupIndex order, recorded by PersistChangedColumnsImpl;
        /// MergeColumnInfos puts them ahead of the plain visible columns.
        /// </summary>
        private readonly List<ColumnVisibilityViewModel> activeGrouping = new List<ColumnVisibilityViewModel>();
        /// <summary>
        /// Busy while a server-side sort or the clear-on-source-change runs; scrollMonitor is busy
        /// while a next page loads. Both change whether selection notifications are sent from
        /// ProcessSearchResult and DoProcessSelectionChanged.
        /// </summary>
        private readonly BusyMonitor sortingMonitor = new BusyMonitor();
        private readonly BusyMonitor scrollMonitor = new BusyMonitor();

        /// <summary>
        /// Every column this model has ever created, keyed by field name: the nine static columns
        /// plus one per vault parameter seen in a search result. Entries are never removed, so a
        /// column keeps its settings when it is hidden and shown again.
        /// </summary>
        private readonly Dictionary<string, ColumnViewModel> allColumns =
            new Dictionary<string, ColumnViewModel>(StringComparer.CurrentCulture);

        /// <summary>
        /// Content-type icon column pinned at position 0; it cannot be moved, sized, grouped,
        /// sorted or filtered, and UpdateColumns reinserts it at index 0 every time it rebuilds
        /// Columns.
        /// </summary>
        private readonly ContentTypeIconColumnViewModel iconColumn = new ContentTypeIconColumnViewModel
        {
            VisibleIndex = 0,
            GroupIndex = -1,
            Header = string.Empty,
            Width = 16,
            MinWidth = 16,
            CanMove = false,
            CanResize = false,
            CanGroup = false,
            CanSort = false,
            CanFilter = false,
            AllowBestFit = false
        };

        /// <summary>
        /// Started in SetState and stopped in ProcessSearchResult, so the reported time spans from
        /// folder selection to each processed result.
        /// </summary>
        private Stopwatch selectFolderMetrics;
        private IGridItem selectedItem;
        private bool isLoading;
        private string messagePanelDisplayText;
        /// <summary>
        /// Latest result handled by ProcessSearchResult; its parameter maps drive column creation,
        /// column types and cell lookups.
        /// </summary>
        private ComponentsSearchResult lastResult;
        /// <summary>
        /// Request whose service state is read on every page event; any result not belonging to it
        /// is never shown.
        /// </summary>
        private VaultSearchRequest lastSearchRequest;
        private List<ItemBase> lastFetchedComponents;
        /// <summary>
        /// Set from OnDataSourceChanged and cleared after the first processed result, so saved
        /// preferences force a full column reset only right after the data source changes.
        /// </summary>
        private bool needResetColumns;

        [System.ComponentModel.Composition.Import] private IComponentCompositionService compositionService;
        [System.ComponentModel.Composition.Import] private IUiService uiService;
        [System.ComponentModel.Composition.Import] private ISearchService searchService;

        /// <summary>
        /// These two fields coalesce selection notifications: lastActionForUpdate always holds the
        /// newest pending notification, and isUpdateScheduled stops a second dispatcher callback
        /// from being queued before the first runs.
        /// </summary>
        private bool isUpdateScheduled;
        private Action lastActionForUpdate;
        /// <summary>
        /// GUID of the row to reselect once data arrives; filled by OnStartLoadingData from the
        /// focused revision in the context, or otherwise from the current selection.
        /// </summary>
        private string lastSelectedComponentGuid;

        /// <summary>
        /// Storage key for Flexible Browse Items visible columns settings.
        /// </summary>
        private string ColumnsSettingsKey =>
            "FolderFlexibleBrowseItems.GridView.VisibleColumns" + Folder?.GetFolderTypeGUID();

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderFlexibleBrowseItemsViewModel"/> class.
        /// </summary>
        public FolderFlexibleBrowseItemsViewModel()
        {
            // Converter used only by the decimal filter handler to turn a raw double back into
            // formatted text for a parameter type.
            parameterValueConverter = EDP.Utils.CreateEDMS_ParameterValueConvertorFactory();
            Columns = new ObservableCollectionEx<ColumnViewModel>();
            Items = new ObservableCollectionEx<IGridItem>();
            SelectedItems = new System.Collections.ObjectModel.ObservableCollection<IGridItem>();
            ShowPopupCommand = new GridEventCommand(DoShowPopup);
            CloneItemRevisionCommand = new RelayCommand<object>(DoCloneItemRevision);
            SortingCommand = new AsyncCommand<object>(DoSorting, _ => true);
            StartGroupingCommand = new SimpleCommand(StartGrouping);
            EndGroupingCommand = new SimpleCommand(EndGrouping);
            AddNewItemCommand = new RelayCommand<object>(DoAddNewComponent);
            LoadNextPageCommand = new AsyncCommand<object>(DoLoadNextPage, _ => true);
            PlaceSelectionCommand = new RelayCommand<object>(DoPlaceSelection);
            // The grid height is stored so the model knows how much of the grid is visible; the
            // return value of OnItemsGridSizeChanged is discarded by the lambda.
            ItemsGridSizeChangedCommand = new RelayCommand<SizeChangedEventArgs>(x => OnItemsGridSizeChanged(x));
            // Columns must be initialised before the teaser model is created and before any data
            // arrives, since UpdateColumns relies on iconColumn and allColumns being populated.
            InitializeColumns();
            PartSearchTeaser = new PartSearchTeaserViewModel();
        }

        /// <summary>
        /// True when the folder type GUID equals either of two fixed values; such folders add
        /// ModelFolderColumnsVisibilityHelper to every column-visibility filter in this class.
        /// </summary>
        private bool IsModelFolder => Folder?.GetFolderTypeGUID() == "CA868FAC-E317-11DF-B822-12313F0024A2"
                                      || Folder?.GetFolderTypeGUID() == "CA9FB298-E317-11DF-B822-12313F0024A2";

        private double OnItemsGridSizeChanged(SizeChangedEventArgs x)
        {
            // The assignment expression yields the new height, which becomes the return value.
            return (GridViewHeight = x.NewSize.Height);
        }

        /// <summary>
        /// Method for satisfying all imports.
        /// </summary>
        public override void OnSatisfyImports()
        {
            // searchService is set by composition through the Import attribute, so its events can
            // only be hooked here, after imports are satisfied, and not in the constructor.
            SubscribeEvents();
        }

        private void StartGrouping()
        {
            // While any visible column is grouped, the teaser row is removed so it does not appear
            // inside a group; EndGrouping puts it back once no visible column is grouped.
            if (IsAnyColumnGrouped)
            {
                RemovePartSearchTeaser();
            }
        }

        private void EndGrouping()
        {
            if (!IsAnyColumnGrouped)
            {
                AddPartSearchTeaser();
            }
        }

        private bool IsAnyColumnGrouped
        {
            // A GroupIndex of -1 means the column is not grouped; hidden columns are ignored even
            // if they keep a group index.
            get { return Columns.Any(x => x.Visible && x.GroupIndex > -1); }
        }

        private void SubscribeEvents()
        {
            // Each handler added here has a matching removal in UnsubscribeEvents, which SetState
            // calls before it swaps searchService for another implementation.
            searchService.LoadingError += OnLoadDataError;
            searchService.StartLoading += OnStartLoadingData;
            searchService.PageLoaded += OnPageLoaded;
            searchService.FinishLoading += OnPageUnloaded;
        }

        private void UnsubscribeEvents()
        {
            searchService.LoadingError -= OnLoadDataError;
            searchService.StartLoading -= OnStartLoadingData;
            searchService.PageLoaded -= OnPageLoaded;
            searchService.FinishLoading -= OnPageUnloaded;
        }

        private void OnPageLoaded(SearchActionInfo searchActionInfo)
        {
            // Intermediate pages arrive with completed set to false, so IsLoading stays on and the
            // grid keeps its loading state.
            HandleSearchManagerLoadedData(searchActionInfo.AddedNewData, false);
        }

        private void OnPageUnloaded(SearchActionInfo searchActionInfo)
        {
            // FinishLoading goes through the same path with completed set to true, which lets
            // ProcessSearchResult clear IsLoading.
            HandleSearchManagerLoadedData(searchActionInfo.AddedNewData, true);
        }

        /// <summary>
        /// This collection of <see cref="ColumnViewModel"/> is bound to the FlexibleBrowseItems Grid columns.
        /// Even if there is nothing to show in a column it must be present in this collection, otherwise
        /// navigation between cells won't work.
        /// </summary>
        public ObservableCollectionEx<ColumnViewModel> Columns { get; }

        /// <summary>
        /// This collection items is bound to the FlexibleBrowseItems Grid Items.
        /// </summary>
        public ObservableCollectionEx<IGridItem> Items { get; }

        /// <summary>
        /// Gets an instance containing a specific selected item.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IGridItem> SelectedItems { get; }

        /// <summary>
        /// Gets an instance containing specific items from <see cref="Items"/> list.
        /// </summary>
        public IEnumerable<ComponentItemViewModel> Components => Items.OfType<ComponentItemViewModel>();

        /// <summary>
        /// Gets the selected components based on the <see cref="SelectedItems"/> list.
        /// </summary>
        public IEnumerable<ComponentItemViewModel> SelectedComponents => SelectedItems.OfType<ComponentItemViewModel>();

        /// <summary>
        /// ICommand that triggers selecting columns.
        /// </summary>
        public ICommand ShowPopupCommand { get; }
        /// <summary>
        /// ICommand that triggers sorting.
        /// </summary>
        public ICommand SortingCommand { get; }
        /// <summary>
        /// ICommand that triggers start of grouping.
        /// </summary>
        public ICommand StartGroupingCommand { get; }
        /// <summary>
        /// ICommand that triggers end of grouping.
        /// </summary>
        public ICommand EndGroupingCommand { get; }
        /// <summary>
        /// ICommand that triggers showing add popup.
        /// </summary>
        public ICommand CloneItemRevisionCommand { get; }

        /// <summary>
        /// ICommand that triggers showing add popup.
        /// </summary>
        public ICommand AddNewItemCommand { get; }

        /// <summary>
        /// ICommand that triggers load next page.
        /// </summary>
        public ICommand LoadNextPageCommand { get; }

        /// <summary>
        /// ICommand that triggers selection placement.
        /// </summary>
        public ICommand PlaceSelectionCommand { get; }
        /// <summary>
        /// ICommand that triggers grid size changed.
        /// </summary>
        public ICommand ItemsGridSizeChangedCommand { get; }

        /// <summary>
        /// Shows if data is still being loaded.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            // Changing IsLoading also raises change notices for the three properties whose values
            // are computed from it.
            set => SetAndNotifyChangedProperties(ref isLoading, value,
                nameof(IsLoading), nameof(AnyComponents), nameof(MessagePanelDisplayText), nameof(AllowAddItems));
        }

        /// <summary>
        /// Text shown in message panel when there are no components (items) to display.
        /// </summary>
        public string MessagePanelDisplayText
        {
            // Priority order: the loading text while loading, then any message that was set, such
            // as a load error, then the generic no-items text.
            get { return IsLoading ? Resources.Message_RetrievingItems : messagePanelDisplayText ?? Resources.Message_NoItemsToDisplay; }
            // AllowAddItems compares against this text, so it must be notified together with it.
            private set { SetAndNotifyChangedProperties(ref messagePanelDisplayText, value, nameof(MessagePanelDisplayText), nameof(AllowAddItems)); }
        }

        /// <summary>
        /// Gets or sets the selected IGriditem item.
        /// </summary>
        public IGridItem SelectedItem
        {
            get => selectedItem;
            set => SetAndRun(ref selectedItem, value, () =>
            {
                // Each selection change schedules a folder-selected notification on the dispatcher
                // rather than sending it at once; see SendNotificationFolderLoaded.
                SendNotificationFolderLoaded(value as ComponentItemViewModel);
            }, nameof(SelectedItem));
        }

        /// <summary>
        /// Gets the selected component.
        /// </summary>
        public ComponentItemViewModel SelectedComponent => SelectedItem as ComponentItemViewModel;

        /// <summary>
        /// Gets or sets the grid view height.
        /// </summary>
        public double GridViewHeight { get; set; }

        /// <summary>
        /// Indicates that the list of components with which currently associated <see cref="FolderFlexibleBrowseItemsView"/> is not empty.
        /// </summary>
        public bool AnyComponents => Components.Any();

        /// <summary>
        /// Gets a flag indicating that the Add item to folder is allowed.
        /// </summary>
        public bool AllowAddItems => MessagePanelDisplayText == Resources.Message_NoItemsToDisplay;
        
        /// <summary>
        /// Gets a view model for part search teaser.
        /// </summary>
        public PartSearchTeaserViewModel PartSearchTeaser { get; }


        /// <summary>
        /// Reloads the content of the Flexible Browse.
        /// </summary>
        /// <param name="notification">Vault notification.</param>
        /// <returns>Returns a task related to reload.</returns>
        public override async Task Reload(object notification)
        {
            // Only revision vault-action notifications are handled; anything else, including null,
            // leaves the view unchanged.
            var argNotification = notification as VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Revision_VaultAction;
            if (argNotification == null)
            {
                return;
            }

            if (IsVaultItemOrRevisionChanged(VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Revision_VaultActionHelper.GetAction(argNotification)))
            {
                // The parameters are read as key=value pairs separated by '|'; for example
                // "ItemGUID=A1|Kind=X" yields "A1".
                string itemGUID = ParseParametersHelper.GetFirstValue(argNotification.GetParameters(), @"ItemGUID",
                    StringComparison.Ordinal, @"|", @"=");
                // If the changed item is already in the cached results of the last request, only
                // that request's cache is cleared; otherwise every cached search is dropped, since
                // the item may appear in any of them.
                if (searchService.GetItems(lastSearchRequest)
                        .FirstOrDefault(comp => string.Equals(comp.ItemGUID, itemGUID, StringComparison.OrdinalIgnoreCase)) != null)
                {
                    searchService.ClearCache(lastSearchRequest);
                }
                else
                {
                    searchService.ClearAllCache();
                }

                // The reload itself is done by the base class; only the cache is chosen here.
                await base.Reload();
            }
        }

        /// <inheritdoc />
        public override Task Reload()
        {
            // A plain reload always drops every cached search, unlike the notification overload,
            // which may clear only the last request.
            searchService.ClearAllCache();
            return base.Reload();
        }
        
        /// <summary>
        /// Updates Flexible Browse Items grid once the item has been deleted.
        /// </summary>
        /// <param name="argNotification">Vault notification.</param>
        public override void ProcessDeleteItems(object argNotification)
        {
            // The notification parameters may hold an ItemGUID pair; when they do, only that value
            // is used, otherwise the whole string is treated as a comma-separated list of item
            // GUIDs.
            string arguments = (argNotification as VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Revision_VaultAction)?.GetParameters();

            if (!string.IsNullOrWhiteSpace(arguments))
            {
                var itemGUID = ParseParametersHelper.GetFirstValue(arguments,
                    @"ItemGUID", StringComparison.Ordinal, @"|", @"=");
                if (!string.IsNullOrWhiteSpace(itemGUID))
                {
                    arguments = itemGUID;
                }

                // For example "A1,,B2" splits into "A1" and "B2"; empty entries are dropped, and
                // an empty list ends the method with nothing removed.
                var itemGuids = arguments.Split(new[]
                {
                    ','
                }, StringSplitOptions.RemoveEmptyEntries);

                if (itemGuids.Length == 0)
                {
                    return;
                }

                // The selected row's revision GUID is remembered so the code can tell afterwards
                // whether the selection was among the removed rows.
                var activeComponentGuid = SelectedItem?.GUID;
                bool isActiveComponentDeleted = false;
                foreach (string item in itemGuids)
                {
                    // Rows are matched on ItemGUID, so every revision row of a deleted item is
                    // removed; ToList takes a copy so Items can be changed inside the loop.
                    foreach (IGridItem component in Items.Where(x => x.ItemGUID == item).ToList())
                    {
                        Items.Remove(component);
                        if (string.Equals(component.GUID, activeComponentGuid, StringComparison.OrdinalIgnoreCase))
                        {
                            isActiveComponentDeleted = true;
                        }
                    }
                }

                // Selection is reset through SelectItem only when the selected row was one of
                // those removed.
                if (isActiveComponentDeleted)
                {
                    SelectItem(activeComponentGuid);
                }
            }
        }
        
        /// <summary>
        /// Adds item to SelectedItems of Flexible Browse Items grid by Guid.
        /// </summary>
        /// <param name="revisionGuid">Revision guid.</param>
        private void SelectItem(string revisionGuid)
        {
            // Lookup is case-insensitive on the revision GUID; when no row matches, SelectedItem
            // becomes null.
            var item = Items.FirstOrDefault(x => string.Equals(x.GUID, revisionGuid, StringComparison.OrdinalIgnoreCase));
            SelectedItem = item;
        }

        /// <summary>
        /// Get items (native interface) selected in FlexibleBrowseItems.
        /// </summary>
        /// <returns>Selected items or <c>null</c>.</returns>
        public override InterfaceListDxp GetNativeItems()
        {
            // Only component rows of the selection are passed on, so the teaser row is never
            // handed to callers as an item.
            return SelectedComponents.OfType<ComponentItemViewModel>()
                .CreateInterfaceListDxp(item => item.GetItem());
        }

        /// <summary>
        /// Gets revisions (native interface) selected in FlexibleBrowseItems.
        /// </summary>
        /// <returns>Selected revisions or <c>null</c>.</returns>
        public override InterfaceListDxp GetNativeRevisions()
        {
            return SelectedComponents.OfType<ComponentItemViewModel>()
                .CreateInterfaceListDxp(item => item.GetRevision());
        }

        /// <summary>
        /// Gets item (native interface) selected in FlexibleBrowseItems.
        /// </summary>
        /// <returns>Selected item or <c>null</c>.</returns>
        public override DXP.IULB_Item GetSelectedNativeItem()
        {
            // When several rows are selected, only the first selected component is returned.
            return SelectedComponents.FirstOrDefault()?.GetItem();
        }

        /// <summary>
        /// Gets revision (native interface) selected in FlexibleBrowseItems.
        /// </summary>
        /// <returns>Selected revision or <c>null</c>.</returns>
        public override DXP.IULB_ItemRevision GetSelectedNativeRevision()
        {
            return SelectedComponents.FirstOrDefault()?.GetRevision();
        }

        /// <summary>
        /// Start setting state for view.
        /// </summary>
        /// <param name="vault">Vault.</param>
        /// <param name="folder">Folder.</param>
        /// <param name="asyncContext">Async context.</param>
        public override async Task SetState(DXP.IEDMS_Vault vault, DXP.IULB_Folder folder, DXP.IEDM_AsyncContext asyncContext)
        {
            // The stopwatch restarts for each folder selection and is stopped and reported in
            // ProcessSearchResult.
            selectFolderMetrics = Stopwatch.StartNew();
            // Loading starts before any await, so the grid shows the retrieving message and the
            // selection to restore is captured from the state before the switch.
            OnStartLoadingData();

            // Comparing vault GUIDs decides whether this is a new connection; going from no vault
            // to a vault counts as new.
            bool isNewConnection = this.Vault?.GetVaultGUID() != vault?.GetVaultGUID();
            if (isNewConnection)
            {
                // A missing vault is treated as supporting the feature, so a null old or new vault
                // only forces a service swap when the other vault lacks it.
                bool wasSupported = this.Vault?.IsFeatureSupported("RestSearchSupport") ?? true;
                bool isSupported = vault?.IsFeatureSupported("RestSearchSupport") ?? true;

                if (isSupported != wasSupported)
                {
                    // Handlers must come off the old service before it is replaced; otherwise page
                    // events from it would still reach this model. The default ISearchService is
                    // used when the feature is supported, the one named "VaultSearch" otherwise.
                    UnsubscribeEvents();
                    searchService = isSupported
                        ? compositionService.TryResolve<ISearchService>()
                        : compositionService.TryResolve<ISearchService>("VaultSearch");

                    SubscribeEvents();
                }
            }

            // The source counts as changed for a new connection or when the incoming context asks
            // for a forced folder refresh.
            var isForceRefreshFolderNeeded = asyncContext?.IsForceFolderRefreshNeeded() ?? false;
            bool sourceChanged = isNewConnection || isForceRefreshFolderNeeded;
            // When no context is given, a new one is created from the vault; Context, Vault and
            // Folder used below are the values the base class stored here.
            await base.SetState(vault, folder, asyncContext ?? vault.CreateAsyncContext());

            var searchContext = CreateDefaultSearchContext(Vault, Folder, Context, sourceChanged);
            // The cache state for this vault, folder and service token is marked synced by
            // ProcessSearchResult; an unsynced state forces a fresh search.
            var cacheState = FoldersCacheStateManager.GetState(vault.GetVaultGUID(), folder.GetGUID(), searchService.Token);

            // A forced search drops this request's cache and forgets lastSearchRequest, so
            // IsSameFolder is false for later requests and no page number is carried over.
            bool forceSearch = Context.IsForceRefreshNeeded() || !cacheState.IsSynced;
            if (forceSearch)
            {
                searchService.ClearCache(searchContext);
                lastSearchRequest = null;
            }

            Context.SetParameter("Nav_ParentFolderGUID", folder.GetGUID());
            Context.PrintContext(" -- NewFlexBrowse.WPF ", true);
            // A request still loading for the previous source is cancelled so its pages cannot be
            // shown for the new folder.
            if (sourceChanged && lastSearchRequest != null)
            {
                searchService.Cancel(lastSearchRequest);
            }

            // A search-template context may override the content type filter computed from the
            // folder.
            if ((asyncContext as SearchTemplateModel)?.ContentType is string newContentType)
            {
                searchContext.ContentTypeFilter = newContentType;
            }

            bool modelFolderSearchConditions = sourceChanged || forceSearch ||
                                               isForceRefreshFolderNeeded || !string.Equals(searchContext.SearchFilterGUID,
                                                   lastSearchRequest.SearchFilterGUID,
                                                   StringComparison.OrdinalIgnoreCase);
            
            // Clears the grid rows, the selection and the non-grouped sorting before the new
            // search starts.
            OnDataSourceChanged(modelFolderSearchConditions);

            // For one fixed folder GUID, the force-refresh parameters are removed from the context
            // once they have been acted on here.
            if (
                string.Equals(Folder?.GetGUID(), "CBD6C510-B4E4-4BEB-8825-A135A0494234", StringComparison.OrdinalIgnoreCase))
            {
                if (forceSearch)
                {
                    Context.RemoveParameter("Nav_ForceRefresh");
                }

                if (isForceRefreshFolderNeeded)
                {
                    Context.RemoveParameter("Nav_ForceRefreshFolder");
                }
            }

            // A folder refresh without a full forced search still clears the cache of the new
            // request, which is stored as lastSearchRequest just before.
            bool isModelFolderRefreshNeeded = !forceSearch && isForceRefreshFolderNeeded;

            // lastSearchRequest must be set before loading starts, because page events are matched
            // against it.
            lastSearchRequest = searchContext;
            if (isModelFolderRefreshNeeded && lastSearchRequest != null)
            {
                searchService.ClearCache(lastSearchRequest);
            }

            await searchService.LoadDataAsync(searchContext);
        }

        /// <summary>
        /// Gets the revision from a specific item.
        /// </summary>
        /// <param name="item">Native item.</param>
        /// <returns>Revision (native interface) or <c>null</c>.</returns>
        public override DXP.IULB_ItemRevision GetRevisionFromItem(object item)
        {
            var itemVm = item as ComponentItemViewModel;
            // Anything that is not a component row, including the teaser row and null, gives null.
            return itemVm?.GetRevision();
        }

        /// <summary>
        ///     Gets the parameter visibility info from current column layout.
        /// </summary>
        protected override void SelectColumnsImpl()
        {
            // Without a folder there is no settings key or parameter list to configure columns
            // from.
            if (Folder == null)
            {
                return;
            }

            var columnFields = CollectColumnFieldsVisibility();

            // The busy block marks the columns as being updated while the configuration runs and
            // the result is applied.
            using (ColumnsUpdateMonitor.DeclareBusyBlock())
            {
                // Only a confirmed configuration is saved: the visible columns in their chosen
                // order, filtered by user visibility and, for model folders, by the model-folder
                // rules, then translated to preference names.
                if (ColumnsConfigurationService.ConfigureSelectedColumns(columnFields, Vault))
                {
                    var orderedColumnFields = columnFields.Where(c => c.Visible)
                        .OrderBy(c => c)
                        .Select(c => c.FieldName);

                    var columnNames = ColumnNameProvider.TranslateNames(IsModelFolder
                            ? orderedColumnFields.Where(x => ColumnVisibilityHelper.IsVisibleForUser(x) && ModelFolderColumnsVisibilityHelper.IsVisible(x))
                            : orderedColumnFields.Where(ColumnVisibilityHelper.IsVisibleForUser), fieldToVisibilityMap).ToList();

                    UserPreferencesService.SetVisibleColumns(GetColumnsSettingsId(), ColumnsSettingsKey, columnNames);
                    // The saved list is read back right away and applied to Columns when it
                    // differs from the current one.
                    ApplyColumnsVisibilityPreferences();
                }
            }
        }

        /// <summary>
        /// Provides a scheme, item guid and item revision guid for specific Flexible Browse grid item.
        /// </summary>
        /// <param name="vaultID">Vault guid.</param>
        /// <param name="itemID">Item guid.</param>
        /// <param name="revisionID">Revision guid.</param>
        /// <returns><c>true</c>, if vault id, item id and revision id are successfully retrieved. Otherwise, <c>false</c>.</returns>
        protected override bool GetItemNavigateToIDs(out string vaultID, out string itemID, out string revisionID)
        {
            // All out values start as null, so every early false return leaves them null.
            revisionID = vaultID = itemID = null;
            var component = this.SelectedComponent;
            if (component == null)
            {
                return false;
            }

            // A selected row without a revision GUID, or a missing vault, makes navigation
            // impossible and returns false.
            revisionID = component.GetRevision()?.GetGUID();
            if (string.IsNullOrWhiteSpace(revisionID))
            {
                return false;
            }

            var vaultGuid = this.Vault?.GetVaultGUID();
            if (string.IsNullOrWhiteSpace(vaultGuid))
            {
                return false;
            }

            vaultID = vaultGuid;
            itemID = component.ItemGUID;
            return true;
        }

        
        /// <summary>
        /// Creates and initializes the <see cref="DXP.IEDMS_GridDataProvider"/>.
        /// </summary>
        /// <returns>An instance of <see cref="VaultExplorer.Common.Entities.SDK.GridViewDataProvider"/> class.</returns>
        protected override DXP.IEDMS_GridDataProvider CreateAndInitExportDataProvider()
        {
            // Export columns are keyed by header, with the visibility flag stored as the bool's
            // string form ("True" or "False"); the GUID field is left out.
            var columns = new DictionaryWideString();
            foreach (ColumnVisibilityViewModel columnField in CollectColumnFieldsVisibility())
            {
                if (!"GUID".Equals(columnField.FieldName))
                {
                    columns.NewPair(columnField.Header, columnField.Visible.ToString(), out _);
                }
            }

            var provider = new GridViewDataProvider();
            // The provider calls back into OnLoadExportedData when it needs rows, so export data
            // is fetched separately from the grid's paged data.
            provider.OnGetData += OnLoadExportedData;
            provider.SetColumns(columns);
            return provider;
        }

        /// <summary>
        /// Allows to show popup for adding new item.
        /// </summary>
        /// <param name="screenPosition"><see cref="Point"/> on screen where to show the popup.</param>
        /// <param name="addNavigateToItem">A flag indicating that if we have to pass the applied filter to the popup or not.</param>
        protected override void ShowAddNewItemPopupImpl(Point screenPosition, bool addNavigateToItem)
        {
            // The caller's flag is replaced: the filter is passed to the popup only when the last
            // request has a search filter and placing is allowed.
            addNavigateToItem = IsNavigateToNeeded();
            base.ShowAddNewItemPopupImpl(screenPosition, addNavigateToItem);
        }

        /// <summary>
        /// Export data to a file.
        /// </summary>
        /// <param name="screenPosition"><see cref="Point"/> on screen where to show the popup.</param>
        /// <param name="addNavigateToItem">Flag to create navigate to item.</param>
        protected override void ExportDataImpl(Point screenPosition, bool addNavigateToItem)
        {
            // Same replacement as for the add popup, using IsNavigateToNeeded.
            addNavigateToItem = IsNavigateToNeeded();
            base.ExportDataImpl(screenPosition, addNavigateToItem);
        }

        /// <summary>
        /// Maps the grid field names of the static columns to the parameter names stored on each
        /// row; for example "State" becomes "LifeCycle" and "Folder" becomes "FolderFullPath".
        /// Unlisted names pass through unchanged.
        /// </summary>
        private string GetParamNameByFieldName(string fieldName)
        {
            // Mapping for the static columns.
            switch (fieldName)
            {
                case nameof(ComponentItemViewModel.HRID):
                    return nameof(ComponentItemViewModel.HRID);
                case nameof(ComponentItemViewModel.Folder):
                    return @"FolderFullPath";
                case nameof(ComponentItemViewModel.ReleaseDate):
                    return nameof(ComponentItemViewModel.ReleaseDate);
                case nameof(ComponentItemViewModel.State):
                    return @"LifeCycle";
                case nameof(ComponentItemViewModel.ReleaseNotes):
                    return @"ReleaseNote";
                default:
                    return fieldName;
            }
        }

        /// <summary>
        /// Fields in this list are sorted by the grid through ICustomSortHandler; all others need a
        /// new server request. For example "State" maps to "LifeCycle" and sorts on the client,
        /// while "HRID" is not listed and sorts on the server.
        /// </summary>
        private bool CanSortOnClientSide(string fieldName)
        {
            fieldName = GetParamNameByFieldName(fieldName);

            return fieldName == @"ReleaseNote" || fieldName == @"LifeCycle" ||
                   fieldName == @"Description" || fieldName == @"ItemDescription" ||
                   fieldName == @"ContentType" || fieldName == @"RevisionId" ||
                   fieldName == @"FolderFullPath" ||
                   // navigation parameters
                   fieldName == @"AccessRights" || fieldName == @"AncestorRevisionGUID" || fieldName == @"ItemGUID" ||
                   fieldName == @"ContentTypeGUID" || fieldName == @"LifeCycleStateGUID" || fieldName == @"FolderGUID" ||
                   fieldName == @"RevisionNamingSchemeGUID";
        }

        /// <summary>
        /// Creates <see cref="ColumnViewModel"/> instances for the columns that allow the building of the view model.
        /// </summary>
        /// <returns>List of <see cref="ColumnViewModel"/> instances.</returns>
        private IEnumerable<ColumnViewModel> GetCommonBoundColumns()
        {
            // Yields nine fixed columns, all sorted by display text; InitializeColumns caches all
            // of them, but only those in the default list get a visible index.
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"HRID",
                Header = Resources.GridColumn_RevisionId,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new CustomCellTemplateColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"State",
                Header = Resources.GridColumn_State,
                SortMode = GridColumnSortMode.DisplayText,
                CellTemplateName = @"OptimizedStateWithSquareCellTemplate"
            };
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"Comment",
                Header = Resources.GridColumn_Comment,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new SingleLineTextColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"Description",
                Header = Resources.GridColumn_Description,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"ReleaseNotes",
                Header = Resources.GridColumn_Note,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"Folder",
                Header = Resources.GridColumn_Folder,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new DateTimeColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"ReleaseDate",
                Header = Resources.GridColumn_ReleaseDate,
                DisplayFormat = @"G",
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"ItemHRID",
                Header = Resources.GridColumn_ItemId,
                SortMode = GridColumnSortMode.DisplayText
            };
            yield return new ColumnViewModel
            {
                Type = GridColumnType.Default,
                FieldName = @"RevisionId",
                Header = Resources.GridColumn_Revision,
                SortMode = GridColumnSortMode.DisplayText
            };
        }

        /// <summary>
        /// Builds the starting column set: the icon column at position 0, every static column
        /// cached in allColumns, and local preferences for the default columns the user may see.
        /// </summary>
        private void InitializeColumns()
        {
            // Add static column.
            Columns.Add(iconColumn);

            // Add static columns.
            int visibleIndex = 1;
            // With all four default columns visible for the user, HRID, State, Comment and
            // Description get indexes 1 to 4; a hidden one is skipped without leaving a gap,
            // because visibleIndex only grows when a column is kept.
            foreach (ColumnViewModel column in GetCommonBoundColumns())
            {
                allColumns[column.FieldName] = column;
                ApplyColumnFilterPopupStyle(column);
                if ((IsModelFolder
                         ? ColumnVisibilityHelper.IsVisibleForUser(column.FieldName) && ModelFolderColumnsVisibilityHelper.IsVisible(column.FieldName)
                         : ColumnVisibilityHelper.IsVisibleForUser(column.FieldName))
                    && defaultVisibleColumnFieldNames.Contains(column.FieldName))
                {
                    column.VisibleIndex = visibleIndex;
                    visibleColumnsLocalPreferences.Add(new ColumnVisibilityViewModel
                    {
                        FieldName = column.FieldName,
                        VisibleIndex = visibleIndex
                    });
                    visibleIndex++;
                }
            }
        }

        /// <summary>
        /// Only filterable columns get the checked-list filter popup, and their filter is applied
        /// when the filter button is pressed rather than on every change.
        /// </summary>
        private void ApplyColumnFilterPopupStyle(ColumnViewModel column)
        {
            if (column.CanFilter)
            {
                // Apply the update on column filter button pressing only.
                column.ImmediateUpdateColumnFilter = false;
                column.FilterPopupMode = GridColumnFilterPopupMode.CheckedListWithCommands;
            }
        }

        /// <summary>
        /// Export request for the current folder with all pages set; the export service loads the
        /// requested columns and passes rows to the provider's processor. Nothing is exported
        /// without a processor or a vault.
        /// </summary>
        private async void OnLoadExportedData(List<string> argColumns, EventHandler<DataSourceEventArgs> dataProcessor)
        {
            if (dataProcessor == null || Vault == null)
            {
                return;
            }

            VaultSearchRequest searchRequest =
                CreateDefaultSearchContext(Vault, Folder, Vault.CreateAsyncContext(), false);
            searchRequest.ShowOptions = new FolderItemsShowInfo(){AllPages = true};
            IFlexibleBrowserExportDataService dataService =
                compositionService.TryResolve<IFlexibleBrowserExportDataService>();
            dataService.Initialize(searchRequest, dataProcessor);
            await dataService.LoadData(argColumns);
        }

        /// <summary>
        /// Coalesces selection notifications: every call replaces the pending action, but only the
        /// first call since the last run queues a dispatcher callback at ApplicationIdle. For
        /// example, three selection changes before the UI goes idle send a single notification for
        /// the third component.
        /// </summary>
        private void SendNotificationFolderLoaded(ComponentItemViewModel component)
        {
            var currentComponent = component;

            // The action clears isUpdateScheduled when it runs, which lets the next call queue a
            // new callback.
            lastActionForUpdate = () =>
            {
                // A null component means there is no selection, which is reported as an empty
                // folder.
                if (currentComponent != null)
                {
                    SendNotificationFolderSelected(currentComponent.GetItem(), currentComponent.GetRevision());
                }
                else
                {
                    SendNotificationEmptyFolderLoaded();
                }

                isUpdateScheduled = false;
            };

            if (isUpdateScheduled)
            {
                return;
            }

            Application.Current?.Dispatcher?.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                lastActionForUpdate();
            }));

            isUpdateScheduled = true;
        }

        /// <summary>
        /// Builds a ComponentsSearchResult from the service's cached state for lastSearchRequest;
        /// events for a cancelled request or one with no state are ignored.
        /// </summary>
        private void HandleSearchManagerLoadedData(bool addedNewData, bool completed)
        {
            if (lastSearchRequest == null)
            {
                return;
            }

            var state = searchService.GetState(lastSearchRequest);
            if (state == null || state.Request.Cancellation.IsCancellationRequested)
            {
                return;
            }

            var wrapped = state.Items;
            // Rows in a planned state are filtered out when NeedExcludePlannedRevisions says so;
            // the kept list is also used for the paging notice.
            lastFetchedComponents = NeedExcludePlannedRevisions(false) ? wrapped.Where(cmp => !ItemStateHelper.IsPlannedStateName(cmp.State)).ToList() : wrapped.ToList();
            var searchResult = new ComponentsSearchResult
            {
                TotalCount = state.TotalAmount,
                Request = lastSearchRequest,
                AddedNewData = addedNewData,
                IsCompleted = completed,
                SearchFilterGUID = lastSearchRequest.SearchFilterGUID,
                FocusedRevisionID = GetFocusedRevisionID(Context),
                Components = lastFetchedComponents,
                AllParameters = searchService.GetCachedParameterTypes(lastSearchRequest),
                RequiredParameters = lastSearchRequest.RequiredParameters.ToList()
            };

            // The paging notice goes out before the grid is updated with the result.
            SendNotificationPagingInfo();
            ProcessSearchResult(searchResult);
        }

        private void SendNotificationPagingInfo()
        {
            // Nothing is sent without a folder, a details frame, a request, or a positive page
            // size, which also keeps the division below from dividing by zero.
            if (Folder == null || FolderDetailsFrame == null || lastSearchRequest == null
                || lastSearchRequest.PageOptions.Size <= 0)
            {
                return;
            }

            // The current page is zero-based and derived from the loaded count; for example 300
            // rows loaded with a page size of 150 gives 300 / 150 - 1 = 1.
            var notification = new FolderItemsLoaded
            {
                TotalItemsCount = searchService.GetTotalAmount(lastSearchRequest),
                CurrentPageItemsCount = lastFetchedComponents != null ? lastFetchedComponents.Count() : 0,
                CurrentPage = (searchService.GetLoadedCount(lastSearchRequest)
                               / lastSearchRequest.PageOptions.Size) - 1
            };

            FolderDetailsFrame.TransmitToManager(notification);
        }

        /// <summary>
        /// The filter set in the details frame wins; otherwise one fixed folder GUID gets an empty
        /// filter, and every other folder gets the content type mapped from its folder type, or
        /// empty when there is none.
        /// </summary>
        private string GetContentTypeFilter(DXP.IULB_Folder folder)
        {
            string result = null;
            if (FolderDetailsFrame != null)
            {
                if (!string.IsNullOrEmpty(result = FolderDetailsFrame.GetContentTypeFilter()))
                {
                    return result;
                }
            }

            if (!string.Equals(folder.GetGUID(), "CBD6C510-B4E4-4BEB-8825-A135A0494234"))
            {
                var result2 = ContentTypeHelper.ContentTypeGuidByFolderTypeGuid(folder.GetFolderTypeGUID());
                if (result2 == null)
                {
                    return string.Empty;
                }
                result = result2;
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Builds a new request for the folder: content type filter, optional focus filters from
        /// navigation parameters, paging and, when the source is unchanged, the grid's current
        /// server-side sort.
        /// </summary>
        private VaultSearchRequest CreateDefaultSearchContext(DXP.IEDMS_Vault vault, DXP.IULB_Folder folder,
            DXP.IEDM_AsyncContext context, bool sourceChanged)
        {
            VaultSearchRequest searchContext =
                new VaultSearchRequest(vault, folder, context, context as DXP.IEDM_SearchFilter);
            searchContext.ContentTypeFilter = GetContentTypeFilter(folder);
            if (IsNavigationOptionFilteredSet(context))
            {
                // Focus GUIDs from the context narrow the search to one revision or item;
                // whitespace around them is trimmed and blank values are ignored.
                var focusedRevisionGUID = context.GetParameter("Nav_FocusRevisionGUID", string.Empty);
                if (!string.IsNullOrWhiteSpace(focusedRevisionGUID))
                {
                    searchContext.FilterItemRevisionGUID = focusedRevisionGUID.Trim();
                }
                var focusedItemGUID = context.GetParameter("Nav_FocusItemGUID", string.Empty);
                if (!string.IsNullOrWhiteSpace(focusedItemGUID))
                {
                    searchContext.FilterItemGUID = focusedItemGUID.Trim();
                }
            }

            searchContext.ObjectClass = DXP.TEDM_ObjectClass.EDM_OC_UNKNOWN;
            
            // ContentType is added to the ignored parameters for every folder except the one whose
            // description is the generic search result text.
            if (!string.Equals(folder.GetDescription(), Resources.FolderDescription_GenericSearchResult,
                    StringComparison.CurrentCultureIgnoreCase))
            {
                searchContext.IgnoredParameters.Add(@"ContentType");
            }

            // The page size depends on ShowOptions.AllPages, and Delta is read from Nav_DeltaPage,
            // which defaults to "0".
            var pageOptions = new FolderItemsShowPageInfo
            {
                Size = searchContext.ShowOptions.AllPages ? 2500 : 150,
                Delta = int.Parse(context.GetParameter(@"Nav_DeltaPage", @"0"))
            };
            // Within the same folder the page number moves by Delta from the last request; for
            // example page 3 with a delta of -1 gives page 2. In a different folder the number
            // keeps the default of the new page options.
            if (IsSameFolder(searchContext))
            {
                pageOptions.Number = lastSearchRequest.PageOptions.Number + pageOptions.Delta;
            }

            searchContext.PageOptions = pageOptions;
            // After a source change the old sort is not carried over, matching
            // OnDataSourceChanged, which clears the sort.
            if (!sourceChanged)
            {
                // Only the first sorted column that the server must sort is sent; client-sortable
                // columns are left to the grid. Its parameter type is looked up in the last
                // request's cached parameters, or in the new request's when there is no last
                // request.
                FolderItemsSortInfo sortInfo =
                    GetSortInfo().FirstOrDefault(si => !CanSortOnClientSide(si.ColumnName));
                if (!string.IsNullOrWhiteSpace(sortInfo.ColumnName) && !string.IsNullOrWhiteSpace(sortInfo.Order))
                {
                    sortInfo.ColumnType = GetParameterType(lastSearchRequest ?? searchContext, sortInfo.ColumnName);
                    searchContext.SortOptions = sortInfo;
                }
            }

            return searchContext;
        }

        private int GetSearchQueryPageSize()
        {
            // Estimates a row count from the grid height at 20 units per row, doubled; for example
            // a height of 400 gives 2 * 400 / 20 = 40. A height of 20 or less gives 150.
            double heigth = GridViewHeight;
            int defaultRowHeigth = 20;
            int defaultDisplayRow = 2;
            return heigth > defaultRowHeigth
                ? (int)(defaultDisplayRow * GridViewHeight / defaultRowHeigth) : 150;
        }

        /// <summary>
        /// Returns the cached parameter type for a field, or an empty string when the service has
        /// no parameter map or the field is not in it.
        /// </summary>
        private string GetParameterType(VaultSearchRequest searchRequest, string fieldName)
        {
            var parameters = searchService.GetCachedParameterTypes(searchRequest);
            string type;
            if (parameters == null || !parameters.TryGetValue(fieldName, out type))
            {
                type = string.Empty;
            }

            return type;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsSameFolder(VaultSearchRequest searchRequest)
        {
            // Two requests count as the same folder when their folder GUIDs match and a last
            // request exists.
            return lastSearchRequest != null && lastSearchRequest.FolderGUID == searchRequest.FolderGUID;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsNavigateToNeeded()
        {
            return lastSearchRequest != null && lastSearchRequest.IsSearchFilterAvailable && this.AllowPlace;
        }

        /// <summary>
        /// Reloads the saved visible-column list into visibleColumnsLocalPreferences, with indexes
        /// from 1 since 0 is the icon column. It returns false and leaves the list alone when there
        /// is no folder, nothing saved and visible survives the filter, or the list equals the
        /// current one in the same order.
        /// </summary>
        private bool UpdateLocalVisibilityPreferences()
        {
            if (Folder == null)
            {
                return false;
            }

            // Saved preference names are translated back to field names and filtered by user
            // visibility; when nothing is saved, the default column names are used.
            var propertiesToShow = ColumnNameProvider.TranslateNames(UserPreferencesService.GetVisibleColumns(GetColumnsSettingsId(), ColumnsSettingsKey,
                Vault, defaultVisibleColumnNames), visibilityToFieldMap)
                .Where(ColumnVisibilityHelper.IsVisibleForUser);

            // SequenceEqual compares order as well, so a reordering alone counts as a change.
            if (!propertiesToShow.Any()
                || propertiesToShow.SequenceEqual(
                    visibleColumnsLocalPreferences.Select(ci => ci.FieldName),
                    StringComparer.CurrentCulture))
            {
                return false;
            }

            visibleColumnsLocalPreferences.Clear();
            visibleColumnsLocalPreferences.AddRange(
                propertiesToShow.Select((txt, i) => new ColumnVisibilityViewModel { FieldName = txt, VisibleIndex = i + 1 }));
            return visibleColumnsLocalPreferences.Any();
        }

        private void ApplyColumnsVisibilityPreferences()
        {
            // Columns are rebuilt with a full reset only when the preferences actually changed.
            if (UpdateLocalVisibilityPreferences())
            {
                UpdateColumns(true);
            }
        }

        /// <summary>
        /// Ensures allColumns holds a column for each parameter name given, creating new ones as
        /// Text or Decimal columns from their type. Returns true only when at least one column was
        /// created.
        /// </summary>
        private bool UpdateColumnsCache(IEnumerable<string> allParameters)
        {
            bool needReset = false;
            foreach (string parameter in allParameters)
            {
                bool isColumnFound = allColumns.TryGetValue(parameter, out ColumnViewModel existingColumn);
                if (!isColumnFound)
                {
                    needReset = true;
                    existingColumn = new ColumnViewModel
                    {
                        FieldName = parameter,
                        Header = parameter,
                        Type = CalculateUnboundColumnType(parameter),
                        SortMode = GridColumnSortMode.DisplayText
                    };
                    ApplyColumnFilterPopupStyle(existingColumn);
                    allColumns.Add(existingColumn.FieldName, existingColumn);
                    Logger.DebugIf(DeepDiagnosticsOn && !isColumnFound,
                        $@"FlexibleBrowseItems: Added parameter column '{parameter}' to cache.");
                }
                else
                {
                    // A parameter's type may be changed after changing the value, so actualize its type if needed.
                    var type = CalculateUnboundColumnType(parameter);
                    // An existing column whose type changed gets the new type, and its filter
                    // popup style is applied again.
                    if (existingColumn.Type != type)
                    {
                        existingColumn.Type = type;
                        ApplyColumnFilterPopupStyle(existingColumn);
                    }
                }
            }

            return needReset;
        }
        /// <summary>
        /// A parameter becomes a Decimal column only when its type GUID is a parameter type and not
        /// the one fixed type GUID that marks isText; everything else, including unknown names, is
        /// Text.
        /// </summary>
        private GridColumnType CalculateUnboundColumnType(string parameter)
        {
            bool isText;
            bool isPhysical = IsPhysicalParameter(parameter, out isText);

            return isPhysical && !isText ? GridColumnType.Decimal : GridColumnType.Text;
        }
        
        /// <summary>
        /// Appends each required parameter, converted to its column name, to the visible
        /// preferences when it is not already there; it is added without a set visible index.
        /// Returns true when anything was appended.
        /// </summary>
        private bool AddRequiredParametersToLocalVisibilityPreferences(IEnumerable<string> requiredParameters)
        {
            bool needReset = false;
            foreach (string parameter in requiredParameters.Select(ParameterNameConverter.ConvertParameterToColumnName))
            {
                bool isColumnPresent = visibleColumnsLocalPreferences.FindIndex(
                        ci => string.Equals(ci.FieldName, parameter, StringComparison.CurrentCulture)) != -1;
                if (!isColumnPresent)
                {
                    needReset = true;
                    visibleColumnsLocalPreferences.Add(new ColumnVisibilityViewModel { FieldName = parameter });
                }

                Logger.DebugIf(DeepDiagnosticsOn && !isColumnPresent,
                    $@"FlexibleBrowseItems: Added parameter column '{parameter}' to grid.");
            }

            return needReset;
        }

        /// <summary>
        /// Yields grouped columns first, in GroupIndex order, then the visible columns that are not
        /// grouped, matched by field name. For example, grouping on State with visible HRID, State
        /// and Comment yields State, HRID, Comment.
        /// </summary>
        private IEnumerable<ColumnVisibilityViewModel> MergeColumnInfos(
            IEnumerable<ColumnVisibilityViewModel> visibleColumns,
            IEnumerable<ColumnVisibilityViewModel> groupedColumns)
        {
            foreach (var column in groupedColumns.OrderBy(ci => ci.GroupIndex, VisibleIndexComparisonHelper.Default))
            {
                yield return column;
            }

            foreach (var column in visibleColumns.Where(ci =>
                         !groupedColumns.Any(gci => string.Equals(gci.FieldName, ci.FieldName, StringComparison.CurrentCulture))))
            {
                yield return column;
            }
        }

        /// <summary>
        /// Rebuilds Columns from the merged grouping and visibility lists while change events are
        /// suppressed. A reset clears everything; otherwise only the icon column at index 0 is
        /// removed, so the columns already present keep their grid state.
        /// </summary>
        private void UpdateColumns(bool needReset)
        {
            Logger.DebugIf(DeepDiagnosticsOn,
                $@"FlexibleBrowseItems: UpdateColumns(reset:{needReset}) started from {Columns.Count} columns.");
            using (Columns.DeclareSuppressChangeEventsBlock())
            {
                if (needReset)
                {
                    Columns.Clear();
                }
                else
                {
                    Columns.RemoveAt(0);
                }

                // The icon column is reinserted with its position and group index restored, since
                // the grid may have changed them.
                Columns.Insert(0, iconColumn);
                iconColumn.VisibleIndex = 0;
                iconColumn.GroupIndex = -1;

                // Visible indexes are handed out in merge order from 1, and only for columns that
                // exist in allColumns and that the vault's license allows; a skipped name leaves
                // no gap.
                int index = 1;
                foreach (ColumnVisibilityViewModel visibilitySet in MergeColumnInfos(visibleColumnsLocalPreferences, activeGrouping))
                {
                    if (allColumns.TryGetValue(visibilitySet.FieldName, out ColumnViewModel column)
                        && LicenseAccessibility.IsParameterAllowed(Vault, column.FieldName))
                    {
                        column.VisibleIndex = index++;
                        // Without a reset, a column already in Columns gets its new index but is
                        // not added twice.
                        if (needReset ||  !Columns.Contains(column))
                        {
                            Columns.Add(column);
                        }
                    }
                }
            }

            Logger.DebugIf(DeepDiagnosticsOn, $@"FlexibleBrowseItems: UpdateColumns(reset:{needReset}) finished with {Columns.Count} columns.");
        }

        private void OnStartLoadingData(SearchActionInfo searchActionInfo = null)
        {
            // The focused revision from the context wins over the current selection as the row to
            // restore.
            string focusedRevisionID = FolderAspectViewModelBase.GetFocusedRevisionID(Context);
            lastSelectedComponentGuid = string.IsNullOrEmpty(focusedRevisionID) ? SelectedComponent?.GUID : focusedRevisionID;
            // The message is cleared through its field, without a change notice; setting IsLoading
            // next raises the notice for MessagePanelDisplayText.
            messagePanelDisplayText = null;
            IsLoading = true;
        }

        private void OnLoadDataError(SearchActionInfo searchActionInfo)
        {
            // The error text is shown in the message panel and loading stops; the Components
            // notice lets bindings reevaluate the now empty state.
            MessagePanelDisplayText = searchActionInfo.Error;
            IsLoading = false;
            OnPropertyChanged(nameof(Components));
        }

        private void ProcessSearchResult(ComponentsSearchResult result)
        {
            try
            {
                // A reload is needed when the service added new data or when the rows shown belong
                // to another folder.
                var reloadRequired = result.AddedNewData || Components.FirstOrDefault()?.FolderGUID != Folder?.GetGUID();
                // With no reload needed and the same row count as the result, the rows stay as
                // they are; columns and the selection notice are refreshed only while no sort or
                // next-page load is running.
                if (!reloadRequired &&
                    Components.Count(x => !x.IsLastRow) == result.Components.Count)
                {
                    if (!sortingMonitor.IsBusy && !scrollMonitor.IsBusy)
                    {
                        SendNotificationFolderLoaded(SelectedComponent);
                        UpdateColumnsCacheAndVisibility();
                    }

                    return;
                }

                RemovePartSearchTeaser();

                // The request comparison decides whether rows are replaced or appended; the flags
                // passed to EqualTo select what the comparison covers.
                bool isDifferentRequest = lastResult.Request == null || !lastResult.Request.EqualTo(result.Request, true, true, false, true, false);
                lastResult = result;

                // Rows are replaced for a different request or a first page; otherwise new rows
                // are appended after those already shown.
                if (isDifferentRequest || result.Request.PageOptions.Number <= 0)
                {
                    Items.Clear();
                }

                using (Items.DeclareSuppressChangeEventsBlock())
                {
                    int firstIndex = 0;
                    // For a next page of the same request, copying resumes after the last row
                    // already in the grid. For example, with 150 rows shown and the 150th at index
                    // 149 of a 300-row result, rows 150 to 299 are added. When that row is not
                    // found, FindLastIndex gives -1 and the copy starts at 0.
                    if (result.Request.JustNextPageRequested && !isDifferentRequest)
                    {
                        var lastItemInGrid = Components.LastOrDefault(x => !x.IsLastRow);
                        if (lastItemInGrid != null)
                        {
                            firstIndex = result.Components.FindLastIndex(x => x.GUID == lastItemInGrid.GUID) + 1;
                        }
                    }

                    for (int i = firstIndex; i < result.Components.Count; i++)
                    {
                        ItemBase component = result.Components[i];
                        Items.Add(new ComponentItemViewModel(component));
                    }

                    // The teaser row is added only once the result holds every row of the total.
                    if (result.Components.Count >= result.TotalCount)
                    {
                        AddPartSearchTeaser();
                    }

                    // With a text filter in the request, the teaser starts its own search with the
                    // same full-text string.
                    if (!string.IsNullOrEmpty(lastSearchRequest?.Filter))
                    {
                        PartSearchTeaser.StartSearch(lastSearchRequest?.SearchFilter?.GetFullTextSearchString());
                    }
                }

                UpdateColumnsCacheAndVisibility();
                needResetColumns = false;

                // An incomplete result keeps the grid loading.
                IsLoading = !result.IsCompleted;

                if (AnyComponents)
                {
                    // The remembered GUID is reselected when it is present, otherwise the first
                    // row; with no remembered GUID, the first row that is not the teaser is
                    // selected.
                    SelectedItem = !string.IsNullOrEmpty(lastSelectedComponentGuid)
                        ? Components.FirstOrDefault(x => x.GUID == lastSelectedComponentGuid) ??
                          Components.First()
                        : Components.FirstOrDefault(x => !x.IsLastRow);
                }
                else if (Folder?.GetGUID() == "CBD6C510-B4E4-4BEB-8825-A135A0494234")
                {
                    // For one fixed folder GUID an empty result shows the no-search-items message
                    // instead of the generic one.
                    MessagePanelDisplayText = Resources.Message_NoSearchItems;
                }

                // Marking the folder's cache state as synced lets the next SetState for this
                // folder reuse cached data instead of forcing a search.
                FoldersCacheStateManager.SetState(Vault.GetVaultGUID(), Folder.GetGUID(), searchService.Token,
                    new FolderCacheState(true));
            }
            finally
            {
                // Loading is cleared here even when the steps above throw, but only for a
                // completed result.
                if (result.IsCompleted)
                {
                    IsLoading = false;
                }

                // The time reported is measured from the start in SetState; each processed page
                // reports the total so far.
                selectFolderMetrics.Stop();
                AnalyticsMonitorService.TrackFeatureValueAnalytic("VE.SelectFolder",
                    selectFolderMetrics.ElapsedMilliseconds);
            }

            // Reached only after the try block finishes, so loading stays set for a partial
            // result.
            IsLoading = !result.IsCompleted;
            // AnyComponents is notified explicitly, since Items changes made under suppressed
            // events may not raise it.
            RaisePropertyChanged(nameof(AnyComponents));
        }

        private void UpdateColumnsCacheAndVisibility()
        {
            // Both the folder parameters and the required parameters get cached columns before
            // visibility is decided.
            using (ColumnsUpdateMonitor.DeclareBusyBlock())
            {
                UpdateColumnsCache(lastResult.AllParameters.Keys);
                UpdateColumnsCache(lastResult.RequiredParameters);

                // UpdateLocalVisibilityPreferences always runs, so changed saved preferences are
                // loaded even when no reset follows; they cause a reset only right after a data
                // source change.
                bool needReset = UpdateLocalVisibilityPreferences() && needResetColumns;
                needReset = AddRequiredParametersToLocalVisibilityPreferences(lastResult.RequiredParameters) ||
                            needReset;

                // A full reset also happens whenever no column is grouped; with grouping active
                // and nothing changed, the columns are updated in place so the grouping stays.
                UpdateColumns(needReset || !activeGrouping.Any());
            }
        }

        private void OnDataSourceChanged(bool folderOrVaultChanged)
        {
            needResetColumns = folderOrVaultChanged;
            if (needResetColumns == folderOrVaultChanged)
            {
                SelectedItem = null;
                // Rows are cleared under the sorting monitor with change events suppressed, so
                // selection notifications are not sent for the clear.
                using (sortingMonitor.DeclareBusyBlock())
                using (Items.DeclareSuppressChangeEventsBlock())
                {
                    Items.Clear();
                }

                // Sorting is removed from ungrouped columns so the old folder's order is not
                // applied to the new one.
                ClearSorting();
            }
        }

        /// <summary>
        /// Builds the list for the column chooser: every cached column the user may see, kept when
        /// it is a static Default column or a parameter of the current folder (all are kept when no
        /// parameter map is known), copied as visibility models and sorted.
        /// </summary>
        private IList<ColumnVisibilityViewModel> CollectColumnFieldsVisibility()
        {
            IDictionary<string, string> currentFolderParams = lastResult.AllParameters;

            var columns = (IsModelFolder
                    ? allColumns.Values.Where(column =>
                        ColumnVisibilityHelper.IsVisibleForUser(column.FieldName) && ModelFolderColumnsVisibilityHelper.IsVisible(column.FieldName))
                    : allColumns.Values.Where(column => ColumnVisibilityHelper.IsVisibleForUser(column.FieldName)))
                .Where(column => column.Type == GridColumnType.Default ||
                                 (currentFolderParams?.ContainsKey(column.FieldName) ?? true))
                .Select(column => column.CloneVisibilityModel())
                .OrderBy(column => column)
                .ThenBy(column => column.Header)
                .ToList();

            // A column that is not in the grid but still carries a visible index is marked -1 so
            // the chooser shows it as hidden.
            foreach (var visibilitySet in columns.Where(column => !Columns.Any(vc => vc.FieldName == column.FieldName)
                                                                  && column.VisibleIndex >= 0))
            {
                visibilitySet.VisibleIndex = -1;
            }

            return columns;
        }

        private void DoShowPopup(GridCommandParameterBase parameter)
        {
            if (!(parameter is GridViewCommandParameter viewCommandParameter))
            {
                return;
            }

            // A right-click on a column header or the group panel opens the column chooser;
            // anywhere else it opens the export popup, and only when there are rows.
            if (viewCommandParameter.ScreenPosition != null)
            {
                if (viewCommandParameter.InColumnHeader || viewCommandParameter.InGroupPanel)
                {
                    ShowSelectColumnsPopup(viewCommandParameter.ScreenPosition.Value);
                }
                else if (AnyComponents)
                {
                    ShowExportDataPopup(viewCommandParameter.ScreenPosition.Value);
                }
            }
        }

        private async Task DoSorting(object parameter)
        {
            // A second sort request while one is running, or one before any search, is ignored.
            if (parameter == null || lastSearchRequest == null || sortingMonitor.IsBusy)
            {
                return;
            }

            FolderItemsSortInfo sortInfo = GetSortInfo().FirstOrDefault();
            if (string.IsNullOrWhiteSpace(sortInfo.ColumnName) || string.IsNullOrWhiteSpace(sortInfo.Order))
            {
                return;
            }

            // Client-sortable columns are sorted by the grid through ICustomSortHandler; only
            // other columns reload from the server, and only when the column or direction differs
            // from the last request.
            if (!CanSortOnClientSide(sortInfo.ColumnName))
            {
                FolderItemsSortInfo lastSortInfo = lastSearchRequest.SortOptions;
                if (sortInfo.ColumnName != lastSortInfo.ColumnName || sortInfo.Order != lastSortInfo.Order)
                {
                    RemovePartSearchTeaser();
                    // The request is cloned so only its sort options differ from the last one.
                    VaultSearchRequest newRequest = lastSearchRequest.Clone();
                    sortInfo.ColumnType = GetParameterType(newRequest, sortInfo.ColumnName);
                    newRequest.SortOptions = sortInfo;

                    // lastSearchRequest is replaced before the load, so page events during the
                    // load match the new request.
                    lastSearchRequest = newRequest;

                    using (sortingMonitor.DeclareBusyBlock())
                    {
                        await searchService.LoadDataAsync(newRequest);
                    }

                    // The teaser row is added back after the reload finishes.
                    AddPartSearchTeaser();
                }
            }
        }

        private void RemovePartSearchTeaser()
        {
            // The teaser row exists only for one fixed folder type GUID; for any other folder both
            // teaser methods do nothing.
            if (Folder.GetFolderTypeGUID() != "89B6B381-D64E-456E-BF2A-E08CBB186A84")
            {
                return;
            }

            // The teaser is the row whose IsLastRow is set; at most one is ever added, because
            // AddPartSearchTeaser checks for an existing one first.
            var teaser = Items.LastOrDefault(x => x.IsLastRow);
            if (teaser != null)
            {
                Items.Remove(teaser);
            }
        }

        private void AddPartSearchTeaser()
        {
            if (Folder.GetFolderTypeGUID() != "89B6B381-D64E-456E-BF2A-E08CBB186A84")
            {
                return;
            }

            var teaser = Items.LastOrDefault(x => x.IsLastRow);
            if (teaser == null)
            {
                Items.Add(new LastRowViewModel());
            }
        }

        private async Task DoLoadNextPage(object state)
        {
            // A page request while loading is dropped, and so is one once the grid holds every row
            // of the service's total, not counting the teaser.
            if (isLoading)
            {
                return;
            }

            if (lastSearchRequest != null)
            {
                var state1 = searchService.GetState(lastSearchRequest);
                if (state1 != null)
                {
                    var count = Components.Count(x => !x.IsLastRow);
                    if (count >= state1.TotalAmount)
                    {
                        return;
                    }
                }
            }

            // The clone gets the next page number from the service and is marked as a next-page
            // request, so ProcessSearchResult appends rows instead of replacing them.
            VaultSearchRequest newRequest = lastSearchRequest.Clone();
            FolderItemsShowPageInfo pageOptions = newRequest.PageOptions;
            pageOptions.Number = searchService.GetPageNumber(lastSearchRequest);
            newRequest.PageOptions = pageOptions;
            newRequest.JustNextPageRequested = true;
            // lastSearchRequest is replaced before loading so page events for the clone are
            // accepted.
            lastSearchRequest = newRequest;

            using (scrollMonitor.DeclareBusyBlock())
            {
                await searchService.LoadDataAsync(newRequest);
            }
        }

        private void DoAddNewComponent(object obj)
        {
            // Without a source element the popup opens at the default point.
            var position = new Point();
            if (obj != null)
            {
                position = uiService.GetScreenPosition(obj);
            }
            ShowAddNewItemPopup(position, false);
        }

        /// <summary>
        /// This event handler eventually persists current column layout.
        /// </summary>
        protected override void PersistChangedColumnsImpl(IEnumerable<ColumnVisibilityViewModel> orderedColumnFields)
        {
            // Records the grouped columns in GroupIndex order for MergeColumnInfos.
            activeGrouping.Clear();
            activeGrouping.AddRange(orderedColumnFields.Where(ci => ci.GroupIndex > -1)
                .OrderBy(ci => ci.GroupIndex, VisibleIndexComparisonHelper.Default));

            // A visible column missing from the new layout is hidden and removed from the grid,
            // but stays in allColumns for later use.
            foreach (KeyValuePair<string, ColumnViewModel> column in allColumns)
            {
                if (!orderedColumnFields.Any(vc => vc.FieldName == column.Key) && column.Value.Visible)
                {
                    column.Value.Visible = false;
                    Columns.Remove(column.Value);
                }
            }

            // The layout is saved in preference names, filtered by user visibility and, for model
            // folders, by the model-folder rules.
            IEnumerable<string> columnNames =
                ColumnNameProvider.TranslateNames(orderedColumnFields.Select(ci => ci.FieldName), fieldToVisibilityMap);

            var validColumns = IsModelFolder ? columnNames.Where(x => ColumnVisibilityHelper.IsVisibleForUser(x) && ModelFolderColumnsVisibilityHelper.IsVisible(x)) : columnNames.Where(ColumnVisibilityHelper.IsVisibleForUser);
            UserPreferencesService.SetVisibleColumns(GetColumnsSettingsId(), ColumnsSettingsKey, validColumns);

            return;
        }

        /// <summary>
        /// Handles a click on a component row; the teaser row is ignored.
        /// </summary>
        protected override void DoProcessSelectionChanged(GridCommandParameterBase parameter)
        {
            if (parameter?.HitItem is ComponentItemViewModel hitComponent && !hitComponent.IsLastRow)
            {
                // A notification is sent when a sort or page load is running, or when the clicked
                // row differs from the current selection; nothing is sent while data is loading.
                bool fromNotifyToSelectedChanged = sortingMonitor.IsBusy ||
                                                   scrollMonitor.IsBusy ||
                                                   !string.Equals(SelectedComponent?.GUID, hitComponent.GUID,
                                                       StringComparison.OrdinalIgnoreCase);

                if (!IsLoading && fromNotifyToSelectedChanged)
                {
                    SendNotificationFolderLoaded(hitComponent);
                }
            }
        }

        /// <summary>
        /// Looks the name up in the last result's parameter map, whose values are type GUIDs.
        /// Returns true only for a known name whose GUID is a parameter type, and sets isText when
        /// that GUID equals one fixed value.
        /// </summary>
        private bool IsPhysicalParameter(string name, out bool isText)
        {
            IDictionary<string, string> folderParams = lastResult.AllParameters;
            string typeGUID = null;
            bool result = folderParams != null && folderParams.TryGetValue(name, out typeGUID) && typeGUID.IsParameterType();
            isText = result && string.Equals(typeGUID, "4884412E-AAD1-4E69-922A-23C1C75250B1",
                StringComparison.OrdinalIgnoreCase);
            return result;
        }

        private IEnumerable<FolderItemsSortInfo> GetSortInfo()
        {
            // One sort entry per sorted grid column, in Columns order; callers take the first.
            return Columns.Where(c => c.SortOrder != GridColumnSortOrder.None)
                .Select(c => new FolderItemsSortInfo(c.FieldName, c.SortOrder));
        }

        private void ClearSorting()
        {
            // Grouped columns keep their sort order; the ToArray snapshot is taken before any sort
            // order is changed.
            foreach (ColumnViewModel columnViewModel in Columns
                     .Where(c => c.SortOrder != GridColumnSortOrder.None && c.GroupIndex == -1).ToArray())
            {
                columnViewModel.SortOrder = GridColumnSortOrder.None;
            }
        }

        /// <summary>
        /// Layouts of a saved search filter are stored under the filter's GUID, and all others
        /// under the folder GUID.
        /// </summary>
        private string GetColumnsSettingsId()
        {
            if (!string.IsNullOrWhiteSpace(lastResult.SearchFilterGUID))
            {
                return lastResult.SearchFilterGUID;
            }

            return Folder?.GetGUID();
        }

        /// <summary>
        /// Returns true with compareResult set when this model decides the order, or false to let
        /// the grid compare the values itself. The teaser row always sorts last: ascending gives 1
        /// when it is first, and descending gives -1, which the reversed order also puts last.
        /// </summary>
        bool ICustomSortHandler.Handled(object item1, object item2, string fieldName, bool ascendingOrder,
            out int compareResult)
        {
            compareResult = -2;

            if (item1 is LastRowViewModel)
            {
                compareResult = ascendingOrder ? 1 : -1;
            }
            else if (item2 is LastRowViewModel)
            {
                compareResult = ascendingOrder ? -1 : 1;
            }
            else
            {
                // Server-sorted fields, null rows, and rows that lack the parameter are left to
                // the grid.
                if (!CanSortOnClientSide(fieldName) || item1 == null || item2 == null)
                {
                    return false;
                }

                var ci = (ComponentItemViewModel)item1;
                var c = (ComponentItemViewModel)item2;

                // Grid field names are mapped to row parameter names; for example a sort on
                // "State" reads the "LifeCycle" parameter of both rows.
                string paramName = GetParamNameByFieldName(fieldName);
                SearchParameterInfo param1Info;
                ci.AllParameters.TryGetValue(paramName, out param1Info);

                SearchParameterInfo param2Info;
                c.AllParameters.TryGetValue(paramName, out param2Info);

                if (param1Info == null || param2Info == null)
                {
                    return false;
                }

                compareResult = CompareParameters(param1Info, param2Info);
            }

            return true;
        }

        /// <summary>
        /// Compares numerically when both values have a valid numeric form, so "10" sorts after
        /// "9"; otherwise the alphanumeric comparer compares the text values.
        /// </summary>
        private int CompareParameters(SearchParameterInfo parameterInfo1, SearchParameterInfo parameterInfo2)
        {
            return parameterInfo1.IsRealValid && parameterInfo2.IsRealValid
                ? parameterInfo1.RealValue.CompareTo(parameterInfo2.RealValue)
                : comparator.Compare(parameterInfo1.Value, parameterInfo2.Value);
        }

        /// <summary>
        /// Supplies unbound cell values on read; writes return false. The field counts as known
        /// when the row or the last result's parameter map has it, and unknown fields are declined
        /// while loading.
        /// </summary>
        bool ICustomUnboundColumnDataHandler.Handled(object model, string fieldName, int rowIndex, bool isGetData, ref object value)
        {
            if (!isGetData)
            {
                return false;
            }

            var component = model as ComponentItemViewModel;
            bool parameterIsPresent = component != null && !component.IsLastRow &&
                                      component.AllParameters != null &&
                                      component.AllParameters.ContainsKey(fieldName);

            parameterIsPresent = parameterIsPresent || (lastResult.AllParameters != null &&
                                                        lastResult.AllParameters.ContainsKey(fieldName));
            if (isLoading && !parameterIsPresent)
            {
                return false;
            }

            // The row at rowIndex is preferred over the model passed in; the model is used only
            // when the index is out of range or points at a non-component or teaser row.
            if (rowIndex >= 0 && rowIndex < Items.Count)
            {
                if (Items[rowIndex] is ComponentItemViewModel itemAtRow && !itemAtRow.IsLastRow)
                {
                    return TryGetComponentParameterValue(itemAtRow, fieldName, out value);
                }
            }

            bool componentParameterValueObtained = TryGetComponentParameterValue(component, fieldName, out value);
            Logger.DebugIf(DeepDiagnosticsOn && !componentParameterValueObtained,
                $@"FlexibleBrowseItems: Unable to get '{fieldName}' value.");
            return componentParameterValueObtained;
        }

        /// <summary>
        /// Decimal columns get the numeric value and all others the text value; a missing parameter
        /// leaves an empty string and returns false.
        /// </summary>
        private bool TryGetComponentParameterValue(ComponentItemViewModel component, string parameter, out object value)
        {
            value = string.Empty;
            if (component == null)
            {
                return false;
            }

            bool result = component.AllParameters.TryGetValue(parameter, out SearchParameterInfo parameterInfo);
            if (result && CalculateUnboundColumnType(parameterInfo.Name) == GridColumnType.Decimal)
            {
                value = parameterInfo.RealValue;
            }
            else if (result)
            {
                value = parameterInfo.Value;
            }
            return result;
        }

        /// <summary>
        /// Returns the raw text of a parameter as the cell's display text, or false to let the grid
        /// format the value. Loading, out-of-range indexes, the teaser row and exceptions all give
        /// false.
        /// </summary>
        bool ICustomColumnDisplayTextProvider.TryGetDisplayText(object model, string fieldName, int rowIndex, object value, ref string displayText)
        {
            try
            {
                if (isLoading || rowIndex < 0 || rowIndex >= Items.Count)
                {
                    return false;
                }

                // The model passed in is used when present, otherwise the row at rowIndex.
                var component = (model ?? Items[rowIndex]) as ComponentItemViewModel;
                if (component == null || component.IsLastRow)
                {
                    return false;
                }

                // Declines only when the row lacks the field and the folder's map is known and
                // lacks it too; with no map, the null comparison is not false and lookup
                // continues.
                if (!component.AllParameters.ContainsKey(fieldName) && lastResult.AllParameters?.ContainsKey(fieldName) == false)
                {
                    return false;
                }

                if (!TryGetComponentParameterDisplayText(component, fieldName, ref displayText))
                {
                    Logger.DebugIf(DeepDiagnosticsOn, $@"FlexibleBrowseItems: Unable to get '{fieldName}' display text.");
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.DebugIf(DeepDiagnosticsOn, $"FlexibleBrowseItems: Unable to get '{fieldName}' display text. Error: {e}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The text is set only when the parameter is found with a value; otherwise it is left as
        /// passed in.
        /// </summary>
        private bool TryGetComponentParameterDisplayText(ComponentItemViewModel component, string parameter, ref string text)
        {
            SearchParameterInfo valueContainer = null;
            bool result = (component?.AllParameters.TryGetValue(parameter, out valueContainer)) ?? false;
            if (result && valueContainer != null)
            {
                text = valueContainer.Value;
            }
            return result;
        }

        /// <summary>
        /// Turns a double filter value of a Decimal column into formatted text with the converter
        /// and the parameter's type GUID. Other values and other column types are left to the grid.
        /// </summary>
        bool IDecimalColumnFilterDataHandler.IsHandled(string fieldName, ref object displayValue, ref object editValue)
        {
            if (!(editValue is double) ||
                CalculateUnboundColumnType(fieldName) != GridColumnType.Decimal)
            {
                return false;
            }

            string parameterTypeGuid = null;
            var isParameterTypeObtained = lastResult.AllParameters?.TryGetValue(fieldName, out parameterTypeGuid) ?? false;
            // While loading, a field whose type is not yet known is left to the grid.
            if (isLoading && !isParameterTypeObtained)
            {
                return false;
            }

            var currentText = displayValue as string ?? string.Empty;
            // The current display text is passed in and may be replaced; without a converter the
            // call counts as failed and false is returned.
            var success = parameterValueConverter?.TryParseRealValue((double)editValue, parameterTypeGuid, ref currentText) ?? false;
            if (success)
            {
                displayValue = currentText ?? string.Empty;
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public override async void Refresh()
        {
            // Every cached search is dropped before the current vault, folder and context are set
            // again, so SetState searches anew.
            searchService?.ClearAllCache();
            await SetState(this.Vault, this.Folder, this.Context);
        }
    }
}
