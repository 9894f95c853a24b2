/*
 * Holds the result grid state for one component search: the found components, the grid rows, the
 * grid columns, and their sorting, grouping and filter settings, which are stored per search
 * source key. SetItemsSource fills FoundComponents and GridItemsSource, skipping top-fixed items.
 * It then runs SetColumnsForSearchResult, which asks the ColumnManager for the visible columns and
 * applies saved options when the source key has changed. Sorting, grouping and column edits update
 * Columns, call SaveSettings and then ReloadSortedData. ReloadSortedData writes SortDescriptions
 * into the shared request parameters and restarts the search. For settings,
 * ReloadSearchResultSettingsForCurrentContext must compute the key before loading, validating and
 * falling back to cached unmanaged settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.ClientWrapper;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.CustomControl;
using Melnotro.Edp.ComponentSearch.View.Utils;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// Property change notifications are raised through the base class's Set and OnPropertyChanged.
    /// </summary>
    public sealed class SearchResultViewModel : NotifyPropertyChangedBase
    {
        private readonly IComponentSearchOptionsManager optionsManager;
        private readonly ColumnManager columnManager;
        private readonly ComponentSearchViewModel componentSearchViewModel;
        /// <summary>
        /// Column names that appeared in brackets in the previous non-empty filter string;
        /// OnFilterChanged compares against it to find which column filters changed.
        /// </summary>
        private HashSet<string> lastFilterSet = new HashSet<string>();
        private readonly IUiDispatcher dispatcher;

        /// <summary>
        /// Key for loading and saving settings through the options manager; lastUsedSearchSourceKey
        /// records the key seen by the previous SetColumnsForSearchResult, so saved options are
        /// applied once per key change.
        /// </summary>
        private string searchSourceKey;
        private string lastUsedSearchSourceKey;
        private string filterString;
        /// <summary>
        /// Shared empty result returned by SortDescriptions when no settings or no saved columns
        /// exist.
        /// </summary>
        private static readonly ReadOnlyCollection<CustomColumnSortDescription> EmptySortDescriptions = new ReadOnlyCollection<CustomColumnSortDescription>(new List<CustomColumnSortDescription>());
        /// <summary>
        /// Current settings for searchSourceKey; may be null, and is replaced wholesale by
        /// SaveSettings, LoadSettings, InheritColumnsOptions and ApplyCachedUnmanagedSettings.
        /// </summary>
        private SearchResultSettings searchResultSettings;
        private ISearchSource searchSource;
        /// <summary>
        /// Whether the saved settings grouped the data after the previous SetItemsSource or
        /// LoadSettings; SetItemsSource reverses a batch only while this is false and grouping has
        /// just become active.
        /// </summary>
        private bool isDataGrouped;
        private ICommand componentDoubleClickCommand;
        private ICommand<MouseButtonEventArgs> componentMouseUpCommand;
        /// <summary>
        /// Set by the double-click command and consumed by the next mouse-up, so a placement
        /// happens once per double click.
        /// </summary>
        private bool mouseDoubleClicked;
        /// <summary>
        /// True while UpdateColumnCollection mutates Columns, so OnVisibleColumnsChanged ignores
        /// the notifications those mutations raise.
        /// </summary>
        private bool columnsBeingUpdated;
        /// <summary>
        /// Replaced on every grouping change; cancelling the previous one drops its pending delayed
        /// save and reload.
        /// </summary>
        private CancellationTokenSource groupingChangedCancellationTokenSource;
        /// <summary>
        /// Request parameters of the filters view model registered under this search view model's
        /// id; ReloadSortedData and LoadSettings write SortDescriptions into it before a search
        /// runs.
        /// </summary>
        private SearchRequestParameters searchRequestParameters;

        private void OnFilterChanged()
        {
            // The lazy group captures the text between each '[' and the next ']'. For "[Name] Like
            // 'a%' And [Value] > 5" the captured values are Name and Value.
            var mc = Regex.Matches(FilterString, @"\[(.*?)]");
            var resultSet = new HashSet<string>();
            for (var i = 0; i < mc.Count; i++)
            {
                // A trailing backslash is removed from the captured name before it is stored.
                string groupValue = mc[i].Groups[1].Value.TrimEnd("\\");
                resultSet.Add(groupValue);
            }

            // After this call lastFilterSet holds the names present in only one of the old and new
            // filters. Example: old {Name}, new {Name, Value} gives {Value}, so only Value is
            // tracked. A removed name is tracked the same way.
            lastFilterSet.SymmetricExceptWith(resultSet);
            foreach (var column in lastFilterSet)
            {
                ComponentSearchAnalytics.TrackGridFilter(column);
            }
            
            // The new set becomes the baseline for the next change.
            lastFilterSet = resultSet;
        }
        
        /// <summary>
        /// Result components without the top-fixed ones; GridItemsSource holds the same components
        /// plus, at times, one LastRowViewModel teaser row at the end.
        /// </summary>
        public List<ComponentViewModel> FoundComponents { get; }
        public ObservableCollectionEx<IGridRow> GridItemsSource { get; }

        public SearchResultViewModel(ColumnManager columnManager, ComponentSearchViewModel componentSearchViewModel, IUiDispatcher dispatcher, IComponentSearchOptionsManager optionsManager)
        {
            FoundComponents = new List<ComponentViewModel>();
            GridItemsSource = new ObservableCollectionEx<IGridRow>();
            this.dispatcher = dispatcher;
            this.columnManager = columnManager;
            this.optionsManager = optionsManager;
            this.componentSearchViewModel = componentSearchViewModel;
            // Fetched once here, so later sort changes are written into this same request
            // parameters object.
            searchRequestParameters = ParameterFiltersModelsFactory.GetFiltersViewModel(componentSearchViewModel.ComponentSearchViewModelId).RequestParameters;

            Columns = new ObservableCollectionEx<ColumnViewModel>();
            SelectColumnsCommand = new SimpleCommand(SelectColumns);
            ClearSortingCommand = new Melnotro.Controls.Wpf.AsyncCommand(RemoveSorting, CanClearSorting, false, false);
            CustomSortCommand = new Melnotro.Controls.Wpf.AsyncCommand<ColumnSortEventArgs>(SortDataByColumn, description => true, false, false);
            VisibleColumnsChangedCommand = new RelayCommand<IList<ColumnViewModel>>(OnVisibleColumnsChanged);
            // Grouping changes raised by the column manager are routed to the debounced
            // save-and-reload handler below.
            columnManager.ColumnsGroupingChanged += ColumnManagerColumnsGroupingChanged;
            VisualStateManager = new GridVisualStateManager();
        }

        public ObservableCollectionEx<ColumnViewModel> Columns { get; }

        /// <summary>
        /// Requires CurrentCategoryContext to be set.
        /// </summary>
        private SearchSourceType CurrentSourceType => componentSearchViewModel.CurrentCategoryContext.SearchSource.Type;

        public string FilterString
        {
            get { return filterString; }
            set
            {
                // The value is stored for null or empty input too, but only a non-empty filter
                // updates lastFilterSet and the analytics. Clearing the filter therefore leaves
                // the previous names in the set.
                Set(ref filterString, value);
                if (!string.IsNullOrEmpty(value))
                {
                    OnFilterChanged();
                }
            }
        }

        public bool IsGroupingEnabled { get; set; }

        public ICommand SelectColumnsCommand { get; }

        public ICommand ClearSortingCommand { get; }

        public ICommand CustomSortCommand { get; }

        public ICommand VisibleColumnsChangedCommand { get; }

        /// <summary>
        /// Reflects the live Columns, while the isDataGrouped field is derived from the saved
        /// settings.
        /// </summary>
        public bool IsDataGrouped => Columns.Any(c => c.IsGrouped());

        /// <summary>
        /// Built from the saved settings, not from the live columns. Grouped columns come first,
        /// ordered by GroupIndex. Visible columns with a sort direction follow, ordered by
        /// SortIndex. Example: A grouped at index 0, C sorted at index 0 and B sorted at index 1
        /// give [A (grouping), C, B].
        /// </summary>
        public ReadOnlyCollection<CustomColumnSortDescription> SortDescriptions
        {
            get
            {
                if (searchResultSettings?.VisibleColumns == null)
                {
                    return EmptySortDescriptions;
                }

                var groupingDescriptions =
                    searchResultSettings.VisibleColumns.Where(c => c.IsGrouped())
                        .OrderBy(c => c.GroupIndex)
                        .Select(GetSortDescription)
                        .ToArray();

                var sortedColumnDescriptions =
                searchResultSettings.VisibleColumns
                    .Where(column => column.IsVisible() && column.IsSortedAscending.HasValue &&
                                    !groupingDescriptions.Any(g => string.Equals(g.Header, column.Name, StringComparison.InvariantCulture))).OrderBy(c => c.SortIndex).Select(GetSortDescription);

                return new ReadOnlyCollection<CustomColumnSortDescription>(groupingDescriptions.Concat(sortedColumnDescriptions).ToList());
            }
        }

        public GridVisualStateManager VisualStateManager { get; }

        public ICommand ComponentDoubleClickCommand
        {
            // The double click only raises the flag; the placement itself waits for the following
            // mouse-up, where the row under the mouse can be resolved.
            get { return componentDoubleClickCommand ?? (componentDoubleClickCommand = new SimpleCommand(() => { mouseDoubleClicked = true; })); }
        }

        public ICommand<MouseButtonEventArgs> ComponentMouseUpCommand
        {
            get { return componentMouseUpCommand ?? (componentMouseUpCommand = new DelegateCommand<MouseButtonEventArgs>(HandleGridrowMouseUp)); }
        }

        /// <summary>
        /// Does nothing unless a double click came first. The flag is cleared before the row
        /// lookup, so a double click on a non-component row is consumed too. In dialog mode the
        /// dialog is accepted for any component row. Otherwise the component is placed only in the
        /// ComponentsTab and ManagedSearch modes.
        /// </summary>
        private void HandleGridrowMouseUp(MouseButtonEventArgs ea)
        {
            if (!mouseDoubleClicked)
                return;
            mouseDoubleClicked = false;
            var component = VisualStateManager.GetRowObjectUnderMouse(ea) as ComponentViewModel;
            if (component == null)
                return;
            if (componentSearchViewModel.DialogMode)
            {
                componentSearchViewModel.AcceptDialog();
                return;
            }
            switch (componentSearchViewModel.Mode)
            {
                case ComponentsPanelMode.ComponentsTab:
                case ComponentsPanelMode.ManagedSearch:
                    Place(component);
                    break;
            }
        }
        private void Place(ComponentViewModel component)
        {
            component.PlaceCommand.Execute(PlacementInvokeMethod.MouseDoubleClick);
        }

        /// <summary>
        /// With clearFirst false the new items are appended to the current results, as with further
        /// pages. The grid's visual state is captured before the change and restored after it.
        /// Collection change events are suppressed inside the block.
        /// </summary>
        public void SetItemsSource(IEnumerable<ComponentViewModel> items, bool clearFirst, ISearchSource source, bool addPartSearch = true)
        {
            VisualStateManager.CollectVisualStateInfo();
            using (GridItemsSource.DeclareSuppressChangeEventsBlock())
            {
                if (clearFirst)
                {
                    FoundComponents.Clear();
                    GridItemsSource.Clear();
                }

                // Items already shown as top-fixed are dropped by unique id, so they do not appear
                // twice.
                var topFixedIds = componentSearchViewModel.TopFixedItems.Select(x => x.Component.GetUniqueId()).ToHashSet();
                var componentsToAdd = items.Where(x => !topFixedIds.Contains(x.Component.GetUniqueId())).ToArray();
                FoundComponents.AddRange(componentsToAdd);

                // An existing teaser row is taken off the end so that new rows go before it. It is
                // only put back by AddOrRemovePartSearchTeaserRow when addPartSearch is true.
                var partSearchTeaserRow = GridItemsSource.LastOrDefault();
                if (partSearchTeaserRow != null && partSearchTeaserRow.IsLastRow)
                {
                    GridItemsSource.Remove(partSearchTeaserRow);
                }

                // Only the first batch after grouping becomes active is reversed when the group
                // sort is descending. The direction comes from the saved settings while no columns
                // exist, otherwise from the first grouped column. If no grouped column is found,
                // negating the null leaves the value null, so there is no reversal.
                if (isDataGrouped == false && SortDescriptions.Any(c => c.IsGroupingColumn))
                {
                    bool? isGroupSortedDescending;
                    if (!Columns.Any())
                    {
                        isGroupSortedDescending =
                            !searchResultSettings?.VisibleColumns?.FirstOrDefault(c => c.IsGrouped())?.IsGroupSortedAscending;
                    }
                    else
                    {
                        isGroupSortedDescending =
                            Columns.FirstOrDefault(c => c.IsGrouped())?.GroupSortOrder == ColumnSortOrder.Descending;
                    }

                    if (isGroupSortedDescending.HasValue && isGroupSortedDescending.Value)
                    {
                        componentsToAdd = componentsToAdd.Reverse().ToArray();
                    }
                }

                GridItemsSource.AddRange(componentsToAdd);
                SetColumnsForSearchResult(source);
                if (addPartSearch)
                {
                    AddOrRemovePartSearchTeaserRow();
                }
            }

            // Recomputed after the rows are added, so later batches under the same grouping are
            // not reversed again.
            isDataGrouped = SortDescriptions.Any(c => c.IsGroupingColumn);
            VisualStateManager.RestoreVisualState();
        }

        /// <summary>
        /// Removes the component from both the result list and the grid rows.
        /// </summary>
        public void ExcludeComponentFromGrid(ComponentViewModel component)
        {
            FoundComponents.Remove(component);
            GridItemsSource.Remove(component);
        }

        /// <summary>
        /// A grouped column's direction comes from its group sort flag. Other columns use
        /// IsSortedAscending, where null means unsorted.
        /// </summary>
        private CustomColumnSortDescription GetSortDescription(ColumnParameters column)
        {
            var isGrouped = column.IsGrouped();
            return new CustomColumnSortDescription
            {
                Header = column.Name,
                ParamName = column.ParamName,
                IsSortedAscending = isGrouped
                    ? (bool?)column.IsGroupSortedAscending
                    : column.IsSortedAscending,
                IsGroupingColumn = isGrouped
            };
        }

        /// <summary>
        /// The teaser row is wanted when the source is not PartSearch and every result is loaded.
        /// Example: TotalFound 25 with 25 found components and ungrouped columns adds one
        /// LastRowViewModel if none exists. The row is also added when nothing was found at all.
        /// </summary>
        private void AddOrRemovePartSearchTeaserRow()
        {
            if (componentSearchViewModel.CurrentCategoryContext == null)
            {
                return;
            }

            var isPartSearchConditionOk = CurrentSourceType != SearchSourceType.PartSearch;
            // FoundComponents excludes top-fixed items, so this count is compared as it stands
            // against TotalFound.
            var isEndOfResultSet = FoundComponents.Count == componentSearchViewModel.CurrentCategoryContext.SearchContextViewModel.TotalFound;

            if (isPartSearchConditionOk && isEndOfResultSet)
            {
                if ((Columns.Any() && !Columns.Any(col => col.IsGrouped())) || !FoundComponents.Any())
                {
                    if (!GridItemsSource.Any(i => i.IsLastRow))
                    {
                        GridItemsSource.Add(new LastRowViewModel());
                    }
                }
                else
                {
                    RemovePartSearchLastRow();
                }
            }
            else
            {
                RemovePartSearchLastRow();
            }
        }

        /// <summary>
        /// Removes the teaser row only while some column is grouped; in an ungrouped grid an
        /// existing teaser row stays.
        /// </summary>
        private void RemovePartSearchLastRow()
        {
            if (GridItemsSource.Any(i => i.IsLastRow))
            {
                if (Columns.Any(col => col.IsGrouped()))
                {
                    GridItemsSource.Remove(GridItemsSource.First(i => i.IsLastRow));
                }
            }
        }

        private bool CanClearSorting()
        {
            return Columns.Any(col => col.SortOrder != ColumnSortOrder.None);
        }

        /// <summary>
        /// The sort descriptions are written first, so the request parameters are updated even when
        /// no reload follows. With no search view model, or with filters applied, a completed task
        /// is returned. Otherwise the running search is stopped before a new one starts.
        /// </summary>
        private Task ReloadSortedData()
        {
            searchRequestParameters.SortDescriptions = SortDescriptions;
            var searchVm = componentSearchViewModel.CurrentCategoryContext.SearchContextViewModel;
            if (searchVm == null || searchVm.IsFiltersApplied)
            {
                return Task.FromResult(false);
            }

            searchVm.StopSearch();
            return searchVm.SearchAsync();
        }

        /// <summary>
        /// Clears every column's sort direction, then persists the settings and reloads so the
        /// server-side order matches.
        /// </summary>
        private Task RemoveSorting()
        {
            foreach (var column in Columns)
            {
                column.SortOrder = ColumnSortOrder.None;
            }
            SaveSettings();
            return ReloadSortedData();
        }

        /// <summary>
        /// Only the sort index bookkeeping is changed here, not the direction. A click without
        /// Shift resets every other column to unsorted with index -1. A column without an index
        /// takes the highest visible index plus one. Example: with Shift, A at 0 and a click on B
        /// (-1) gives B index 1. Without Shift, the maximum is -1, so the column gets 0.
        /// </summary>
        private Task SortDataByColumn(ColumnSortEventArgs ea)
        {
            var currentColumn = Columns.FirstOrDefault(col => string.Equals(col.Header, ea.ColumnName));
            // A click on a grouped column changes no sort state, but the settings are still saved
            // and the data reloaded.
            if (currentColumn != null && !currentColumn.IsGrouped())
            {
                if (!ea.IsShiftPressed)
                {
                    foreach (var column in Columns.Except(new[] { currentColumn }))
                    {
                        column.SortOrder = ColumnSortOrder.None;
                        column.SortIndex = -1;
                    }    
                }
                
                var maxIndex = Columns.Where(c => c.IsVisible()).Max(c => c.SortIndex);
                if (currentColumn.SortIndex == -1)
                {
                    currentColumn.SortIndex = maxIndex + 1;
                }

                ComponentSearchAnalytics.TrackSorting(currentColumn.Header);
            }            
            SaveSettings();
            return ReloadSortedData();
        }

        /// <summary>
        /// Debounces grouping changes. Each change cancels the pending continuation and schedules a
        /// new one after 100 ms, so a quick burst of changes ends in one save and reload. The work
        /// is queued on the UI dispatcher. Cancelling does not stop a continuation that has already
        /// started.
        /// </summary>
        private void ColumnManagerColumnsGroupingChanged(object sender, EventArgs e)
        {
            groupingChangedCancellationTokenSource?.Cancel();
            groupingChangedCancellationTokenSource = new CancellationTokenSource();
            Task.Delay(100).ContinueWith(t => dispatcher.BeginInvoke(DispatcherPriority.Normal, () =>
            {
                if (sender is ColumnViewModel column)
                {
                    ComponentSearchAnalytics.TrackGrouping(column.Header);
                }

                SaveSettings();
                ReloadSortedData();
            }), groupingChangedCancellationTokenSource.Token).ConfigureAwait(true);
        }

        /// <summary>
        /// The parameter names of sorted or grouped columns are recorded before the editor opens.
        /// If one of them is missing afterwards, the sort descriptions have changed and the data is
        /// reloaded. Example: Manufacturer was sorted and has been removed, so a reload follows.
        /// Requires searchSource to have been set by SetColumnsForSearchResult.
        /// </summary>
        private void SelectColumns()
        {
            var columnsToCheck = Columns.Where(c => c.SortOrder != ColumnSortOrder.None || c.IsGrouped())
                .Select(c => c.ParamName)
                .ToArray();
            var excludeFeatures = new List<string>();
            if (!componentSearchViewModel.FeatureSupportViewModel.LifecycleFeatureSupported)
            {
                // The lifecycle column is kept out of the editor when that feature is not
                // supported.
                excludeFeatures.Add("Revision State");
            }
                
            var newVisibleColumns = columnManager.EditColumns(searchSource.DefaultFields,
                new string[0], Columns, FoundComponents, searchResultSettings, excludeFeatures, out var cancelled)
                .ToArray();
            if (!cancelled)
            {
                VisualStateManager.CollectVisualStateInfo();
                UpdateColumnCollection(newVisibleColumns);
                VisualStateManager.RestoreVisualState();

                SaveSettings();
                // reload data if we removed sorting from column or grouping
                if (!columnsToCheck.All(col => Columns.Any(c => string.Equals(c.ParamName, col))))
                {
                    ReloadSortedData();
                }
            }
        }

        /// <summary>
        /// Ignores changes caused by UpdateColumnCollection itself, and the case where grouping
        /// moved a column out of the visible list, which the grouping handler deals with.
        /// </summary>
        private void OnVisibleColumnsChanged(IList<ColumnViewModel> newVisibleColumns)
        {
            if (columnsBeingUpdated || IsGroupingCase(newVisibleColumns))
            {
                return;
            }

            UpdateColumnCollection(newVisibleColumns);
            // On dialog mode there's no need to save any settings
            // Also no needed if changes were suppressed
            if (!componentSearchViewModel.DialogMode && !columnManager.ChangesSuppressed)
            {
                // Columns can be empty here, so settings are saved only while a column is visible.
                if (Columns.Any(c => c.IsVisible()))
                {
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// True when the new list is shorter and one of the missing columns is grouped. Example:
        /// Columns {A, B, C} with B grouped and new list {A, C} gives true. A null list gives
        /// false.
        /// </summary>
        private bool IsGroupingCase(IList<ColumnViewModel> newVisibleColumns)
        {
            if (newVisibleColumns == null)
            {
                return false;
            }
            if (newVisibleColumns.Count < Columns.Count)
            {
                var groupedColumnViewModel = Columns.Except(newVisibleColumns).FirstOrDefault(c => c.IsGrouped());
                if (groupedColumnViewModel != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Columns are matched by header. Headers no longer present are removed from Columns and,
        /// while the new list is not empty, also from the saved settings. An empty update therefore
        /// keeps the saved column list. Remaining columns take the new VisibleIndex, and unknown
        /// ones are appended. A list with the same column instances skips the removal pass.
        /// </summary>
        private void UpdateColumnCollection(IEnumerable<ColumnViewModel> columns)
        {
            var newVisibleColumns = columns.ToArray();
            // Columns definitely the same
            var columnsAreTheSame = Columns.Count == newVisibleColumns.Length &&
                                    newVisibleColumns.All(col => Columns.Contains(col));
            columnsBeingUpdated = true;
            using (SupressGridChageEvents())
            {
                using (Columns.DeclareSuppressChangeEventsBlock())
                {
                    if (!columnsAreTheSame)
                    {
                        // Columns were removed from grid
                        var deletedColumns = Columns
                            .Where(c => !newVisibleColumns.Any(col => string.Equals(col.Header, c.Header, StringComparison.InvariantCulture)))
                            .Select(col => col.Header).ToArray();
                        if (newVisibleColumns.Any())
                        {
                            searchResultSettings?.VisibleColumns.RemoveAll(
                            savedCol => deletedColumns.Any(d => string.Equals(d, savedCol.Name, StringComparison.InvariantCulture)));
                        }

                        foreach (var deletedColumn in deletedColumns)
                        {
                            var viewModel = Columns.FirstOrDefault(col => string.Equals(col.Header, deletedColumn));
                            if (viewModel != null)
                            {
                                Columns.Remove(viewModel);
                            }
                        }
                    }

                    // Existing columns get their new position, new ones are added
                    foreach (var column in newVisibleColumns)
                    {
                        var currentColumns = Columns.FirstOrDefault(col => string.Equals(col.Header, column.Header));
                        if (currentColumns != null)
                        {
                            currentColumns.VisibleIndex = column.VisibleIndex;
                        }
                        else
                        {
                            Columns.Add(column);
                        }
                    }
                }
            }
            columnsBeingUpdated = false;
        }

        /// <summary>
        /// Disposing the returned object ends the column manager's change suppression.
        /// </summary>
        public IDisposable SupressGridChageEvents()
        {
            return columnManager.SuppressChangeEvents();
        }

        /// <summary>
        /// Only the result list is cleared; the grid rows and columns are left as they are.
        /// </summary>
        public void ResetState()
        {
            FoundComponents.Clear();
        }

        /// <summary>
        /// A null source leaves everything unchanged. A Supplier source whose saved columns lack a
        /// ParamName has its settings discarded, so defaults are used. For similar-item search the
        /// reference component is put first, so its fields count when the visible columns are
        /// chosen.
        /// </summary>
        private void SetColumnsForSearchResult(ISearchSource source)
        {
            if (source == null)
            {
                return;
            }

            searchSource = source;
            

            if (searchResultSettings != null && !ValidateColumnsFromSettings(source.Type, searchResultSettings.VisibleColumns))
            {
                searchResultSettings = null;
            }

            List<ComponentViewModel> allFoundComponents;
            if (source.Type == SearchSourceType.SimilarItemSearch)
            {
                var foundSimilarComponent = componentSearchViewModel.CurrentFindSimilarViewModel?.ComponentViewModel;
                allFoundComponents = new[] { foundSimilarComponent }.Union(FoundComponents).ToList();
            }
            else
            {
                allFoundComponents = FoundComponents;
            }
            
            var newVisibleColumns = columnManager.GetVisibleColumns(source.DefaultFields,
                source.FixedFields, searchResultSettings, allFoundComponents, Columns, componentSearchViewModel.TopFixedItems,componentSearchViewModel.FeatureSupportViewModel).ToList();

            UpdateColumnCollection(newVisibleColumns);
            // Saved filter and grouping options are applied only on the first call after the
            // source key changes, so user edits within the same source are not overwritten.
            if (!string.Equals(lastUsedSearchSourceKey, searchSourceKey))
            {
                ApplySavedOptions(searchResultSettings);
            }
            
            lastUsedSearchSourceKey = searchSourceKey;
        }

        /// <summary>
        /// Does nothing until a search source has been seen.
        /// </summary>
        public void RefreshColumns()
        {
            if (searchSource != null)
            {
                SetColumnsForSearchResult(searchSource);    
            }
        }

        public void ReloadVisualSettings()
        {
            // When nothing is stored for the key, the current settings and columns are left
            // unchanged.
            var settings = optionsManager.LoadSearchSettings(searchSourceKey);
            if (settings != null)
            {
                // If no settings were loaded before, the loaded instance is taken; otherwise only
                // the visible columns are replaced on the existing instance.
                searchResultSettings = searchResultSettings ?? settings;
                searchResultSettings.VisibleColumns = settings.VisibleColumns;
                RefreshColumns();
            }
        }

        /// <summary>
        /// The order matters: the key is needed to load, the columns are checked against what was
        /// loaded, and the cached unmanaged settings fill in only when loading returned null.
        /// </summary>
        public void ReloadSearchResultSettingsForCurrentContext()
        {
            ReloadSearchSourceSourceKey();
            LoadSettings();
            ValidateColumnsSettingsConsistency();
            ApplyCachedUnmanagedSettings();
        }

        private void LoadSettings()
        {
            // A null result makes SortDescriptions empty, which clears the grouping flag and the
            // request sort order.
            searchResultSettings = optionsManager.LoadSearchSettings(searchSourceKey);
            isDataGrouped = SortDescriptions.Any(c => c.IsGroupingColumn);
            searchRequestParameters.SortDescriptions = SortDescriptions;
        }

        /// <summary>
        /// Regenerates the columns when the grid columns don't match the loaded settings.
        /// </summary>
        private void ValidateColumnsSettingsConsistency()
        {
            // The ColumnManager decides whether the live columns match; on a mismatch they are
            // recomputed from the current search source.
            if (!columnManager.ColumnsMatchWithSettings(Columns, searchResultSettings))
            {
                this.RefreshColumns();
            }
        }

        private void ReloadSearchSourceSourceKey(CategoryContextViewModel sourceContext = null)
        {
            // The key is taken from the given context, or from the current category context when
            // none is passed.
            searchSourceKey = sourceContext == null
                ? componentSearchViewModel.CurrentCategoryContext.GetCurrentSearchSourceKey()
                : sourceContext.GetCurrentSearchSourceKey();
        }

        /// <summary>
        /// Only Supplier sources are checked, and only when they have saved columns. Every column
        /// then needs a non-empty ParamName. Example: one column with ParamName "" gives false, and
        /// the caller discards the settings. Null or empty lists pass.
        /// </summary>
        private bool ValidateColumnsFromSettings(SearchSourceType searchSourceType,
            List<ColumnParameters> columnParameters)
        {
            if (searchSourceType == SearchSourceType.Supplier && columnParameters != null && columnParameters.Any())
            {
                return columnParameters.TrueForAll(m => !string.IsNullOrEmpty(m.ParamName));
            }
            return true;
        }

        public SearchResultSettings GetCurrentSearchResultSettings()
        {
            // Returns the live instance, not a copy.
            return searchResultSettings;
        }

        /// <summary>
        /// Copies the parent's columns into this source's stored settings. Settings the user
        /// created are kept unless force is set. With force and existing settings, the stored
        /// columns are merged in so that columns missing from the parent survive. The inherited
        /// settings count as manually created only when forced. The settings are saved and read
        /// back, and the grid is refreshed only when settings existed before.
        /// </summary>
        public void InheritColumnsOptions(SearchResultSettings parentSettings, CategoryContextViewModel sourceContext,
            bool force = false)
        {
            if (string.IsNullOrEmpty(searchSourceKey))
            {
                ReloadSearchSourceSourceKey(sourceContext);
            }

            if (!string.IsNullOrEmpty(searchSourceKey) && parentSettings != null)
            {
                var alreadyHasSettings = optionsManager.IsSearchSettingExist(searchSourceKey);

                if (force || !alreadyHasSettings || !optionsManager.LoadSearchSettings(searchSourceKey).IsManuallyCreatedSetting)
                {
                    var columns = parentSettings.VisibleColumns;
                    if (alreadyHasSettings && force)
                    {
                        // To keep the column with the udf param
                        var columnSettings = searchResultSettings ?? optionsManager.LoadSearchSettings(searchSourceKey);
                        columns = MergeColumns(columns, columnSettings.VisibleColumns);
                    }

                    var settings = CreateInheritedSettingsWithColumns(columns, force);
                    optionsManager.SaveSearchSettings(searchSourceKey, settings);
                    searchResultSettings = optionsManager.LoadSearchSettings(searchSourceKey);

                    if (alreadyHasSettings)
                    {
                        RefreshColumns();
                    }
                }
            }
        }

       
        private List<ColumnParameters> MergeColumns(List<ColumnParameters> columnsA,
            List<ColumnParameters> columnsB)
        {
            // Columns count as equal when their ParamName matches; for duplicates the parent's
            // entry wins, since Union keeps the first occurrence. A null ParamName hashes to zero.
            var comparer = new AnonymousEqualityComparer<ColumnParameters>((x, y) => x.ParamName == y.ParamName, x => x.ParamName?.GetHashCode() ?? 0);
            // Example: parent [A at 0, B at 1] and stored [B at 0, U at 2] give A, the parent's B
            // and U, ordered by VisibleIndex as 0, 1, 2.
            return columnsA.Union(columnsB, comparer).OrderBy(x => x.VisibleIndex).ToList();
        }

        /// <summary>
        /// FilterString goes through its setter, so a non-empty saved filter also updates the
        /// analytics. IsGroupingEnabled is an auto-property, so its change is raised by hand.
        /// </summary>
        private void ApplySavedOptions(SearchResultSettings savedSearchResultSettings)
        {
            if (savedSearchResultSettings == null)
            {
                return;
            }

            FilterString = savedSearchResultSettings.FilterString;
            // Grouping is enabled when a live column is grouped or the saved settings enabled it.
            IsGroupingEnabled = Columns.Any(col => col.IsGrouped()) || searchResultSettings.IsGroupingEnabled;
            OnPropertyChanged(nameof(IsGroupingEnabled));
        }

        public void SaveSettings()
        {
            // Nothing is saved before a key is known or while no components were found, so changes
            // made on an empty result are not persisted.
            if (searchSourceKey == null || Columns == null || FoundComponents == null ||
                !FoundComponents.Any())
            {
                return;
            }

            var visibleColumns = Columns.Where(x => x.Visible).ToList();
            // When no column is visible, the previously saved column list, or an empty one, is
            // kept instead of an empty selection.
            var visibleColumnsSettings = visibleColumns.Any() ? visibleColumns.Select(ConvertColumnToParameters).ToList() : searchResultSettings?.VisibleColumns ?? new List<ColumnParameters>();
            // A new settings object replaces the old one and is marked as manually created, which
            // protects it in InheritColumnsOptions unless forced.
            searchResultSettings = new SearchResultSettings
            {
                VisibleColumns = visibleColumnsSettings,
                FilterString = FilterString,
                IsGroupingEnabled = IsGroupingEnabled,
                ComponentParametersViewExpanded =
                    FoundComponents.Any(c => c.ParametersView != null && c.ParametersView.IsExpanded),
                IsManuallyCreatedSetting = true
            };
            optionsManager?.SaveSearchSettings(searchSourceKey, searchResultSettings);
            CacheUnmanagedSettings();
        }

        /// <summary>
        /// Remembered per source type, so the next unmanaged context of the same type can start
        /// with these columns. Requires CurrentCategoryContext to be set.
        /// </summary>
        private void CacheUnmanagedSettings()
        {
            if (!componentSearchViewModel.CurrentCategoryContext.IsManaged)
            {
                ColumnSettingsCache.LastUsedUnmanagedSettings[CurrentSourceType] = searchResultSettings;
            }
        }

        /// <summary>
        /// Similar-item search never takes cached settings. Otherwise they are used only when
        /// nothing was loaded, the context is unmanaged and the cache has an entry for this source
        /// type. Only the columns are taken over.
        /// </summary>
        private void ApplyCachedUnmanagedSettings()
        {
            if (CurrentSourceType == SearchSourceType.SimilarItemSearch)
            {
                return;
            }
            if (searchResultSettings == null && !componentSearchViewModel.CurrentCategoryContext.IsManaged && ColumnSettingsCache.LastUsedUnmanagedSettings.ContainsKey(CurrentSourceType))
            {
                searchResultSettings = CreateInheritedSettingsWithColumns(ColumnSettingsCache.LastUsedUnmanagedSettings[CurrentSourceType].VisibleColumns, false);
            }
        }

        /// <summary>
        /// Filter, grouping and expansion are reset. The given column list is stored as is, so it
        /// is the same list instance as the source's.
        /// </summary>
        private SearchResultSettings CreateInheritedSettingsWithColumns(List<ColumnParameters> columnParameters, bool isManuallyCreated)
        {
            return new SearchResultSettings
            {
                VisibleColumns = columnParameters,
                FilterString = string.Empty,
                IsGroupingEnabled = false,
                ComponentParametersViewExpanded =
                    false,
                IsManuallyCreatedSetting = isManuallyCreated
            };
        }

        /// <summary>
        /// A SortOrder of None maps to null, Ascending to true and Descending to false. For
        /// GroupSortOrder only Ascending maps to true, so None and Descending both give false.
        /// </summary>
        private ColumnParameters ConvertColumnToParameters(ColumnViewModel columnModel)
        {
            var parameters = new ColumnParameters
            {
                Name = columnModel.Header,
                VisibleIndex = columnModel.VisibleIndex,
                GroupIndex = columnModel.GroupIndex,
                Width = columnModel.Width,
                IsSortedAscending = columnModel.SortOrder == ColumnSortOrder.None ? (bool?)null : columnModel.SortOrder == ColumnSortOrder.Ascending,
                IsGroupSortedAscending = columnModel.GroupSortOrder == ColumnSortOrder.Ascending,
                SortIndex = columnModel.SortIndex,
                ParamName = columnModel.ParamName
            };
            return parameters;
        }

        public bool RemoveDeletedItemsFromGrid(List<string> itemGuids)
        {
            // Matches by exact ItemGuid string. The list is materialized first so that
            // FoundComponents is not changed while it is being enumerated.
            List<ComponentViewModel> scheduledToRemoveComponentViewModelItems = FoundComponents.Where(x => itemGuids.Contains(x.ItemGuid)).ToList();
            foreach (var viewModel in scheduledToRemoveComponentViewModelItems)
                ExcludeComponentFromGrid(viewModel);

            // True when at least one component was removed.
            bool itemsDeleted = scheduledToRemoveComponentViewModelItems.Any();
            return itemsDeleted;
        }
    }
}
