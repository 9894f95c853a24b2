/*
 * Decides which columns the search result grid shows, and in what order. The order comes from
 * saved settings if there are any. Otherwise default column names are ranked against the
 * parameters of the found components, or a column-selection dialog sets it. A column is reused
 * from the existing list when its header matches. A new column instead gets its saved layout
 * applied and is subscribed so its grouping changes are forwarded as ColumnsGroupingChanged. The
 * shared EventsBlocker state holds back that forwarding while a SuppressChangeEvents block is
 * open. EditColumns merges the current columns with component fields from ColumnSelector, shows
 * the dialog and, on confirm, rebuilds the visible columns from the edited list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Views;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ColumnManager
    {
        private readonly IComponentSearchOptionsManager optionsManager;
        private readonly ColumnSelector columnSelector;
        private EventsBlocker eventsBlocker;
        /// <summary>
        /// True while the shared blocker reports events blocked, the same condition under which
        /// ColumnGroupingInfoChanged drops grouping changes.
        /// </summary>
        internal bool ChangesSuppressed => eventsBlocker.EventsBlocked;
        public event EventHandler ColumnsGroupingChanged;

        public ColumnManager(ColumnSelector columnSelector, IComponentSearchOptionsManager optionsManager)
        {
            this.columnSelector = columnSelector;
            this.optionsManager = optionsManager;
            eventsBlocker = new EventsBlocker();
        }

        public IEnumerable<ColumnViewModel> GetVisibleColumns(IEnumerable<string> defaultColumns, IEnumerable<string> fixedColumns, SearchResultSettings settings, IEnumerable<ComponentViewModel> components, IList<ColumnViewModel> exisitingColumns, IList<ComponentViewModel> fixedItems, ComponentSearchFeatureSupportViewModel featureSupport)
        {
            var componentsModels = components?.ToList();
            // With no components the fixed items stand in for them; with neither, no columns are
            // produced at all, even if settings exist.
            if (componentsModels == null || !componentsModels.Any())
            {
                if (fixedItems != null && fixedItems.Any())
                {
                    componentsModels = fixedItems.ToList();
                }
                else
                {
                    return Enumerable.Empty<ColumnViewModel>();
                }
            }

            // Saved visible columns, ordered by their stored index; each is reused from the
            // existing list or created with its saved layout.
            var settingsColumns = settings?.VisibleColumns
                                           ?.OrderBy(col => col.VisibleIndex)
                                           .Select(c => GetOrCreateColumnByName(c.Name, c.ParamName, exisitingColumns, settings, false))
                                           .ToList();

            if (settingsColumns != null && settingsColumns.Any())
            {
                // Renumbers the saved columns consecutively, so stored indices 2, 5, 9 become 0,
                // 1, 2, overriding whatever index a column already had.
                for (int i = 0; i < settingsColumns.Count; i++)
                {
                    settingsColumns[i].VisibleIndex = i;
                }

                return settingsColumns;
            }

            var visibleColumns = new List<ColumnViewModel>();
            // Reversing makes the first default name have the highest index, so the descending
            // sort puts defaults first in their own order: defaults [A, B, C] give A=2, B=1, C=0,
            // and non-default parameters get -1 and follow in their original order.
            var defaultColumnsList = defaultColumns.Reverse().ToList();
            foreach (var parameter in componentsModels.SelectMany(m => m.ComponentParameters).OrderByDescending(m => defaultColumnsList.IndexOf(m.Name)))
            {
                // Stops at the configured default count; names skipped as duplicates do not count
                // toward it.
                if (visibleColumns.Count >= optionsManager.StaticSettings.DefaultColumnCount)
                {
                    break;
                }

                // One column per parameter name across all components; "Revision State" is added
                // only when the lifecycle feature is supported.
                if (!visibleColumns.Exists(m => m.FieldName == parameter.Name) && (parameter.Name != "Revision State" || featureSupport.LifecycleFeatureSupported))
                {
                    visibleColumns.Add(GetOrCreateColumnByName(parameter.Name, parameter.Id, exisitingColumns, settings, false));
                }
            }

            return visibleColumns;
        }

        /// <summary>
        /// Matches an existing column by header, case-sensitively and culture-invariantly; a found
        /// column is returned as is, without reapplying settings or subscribing again.
        /// </summary>
        private ColumnViewModel GetOrCreateColumnByName(string name, string paramName, ICollection<ColumnViewModel> exisitingColumns, SearchResultSettings searchResultSettings, bool createdFromColumnSelectionDialog)
        {
            var column = exisitingColumns?.FirstOrDefault(c => string.Equals(c.Header, name, StringComparison.InvariantCulture));
            if (column == null)
            {
                column = new ColumnViewModel(name, paramName, null, createdFromColumnSelectionDialog);
                ApplySavedSettingsForColumn(searchResultSettings, column);
                // This subscription is what lets grouping changes on new columns reach
                // ColumnsGroupingChanged.
                column.GroupingInfoChanged += ColumnGroupingInfoChanged;
            }

            return column;
        }

        private void ApplySavedSettingsForColumn(SearchResultSettings searchResultSettings, ColumnViewModel column)
        {
            if (searchResultSettings != null && searchResultSettings.VisibleColumns != null)
            {
                var columnSettings =
                    searchResultSettings.VisibleColumns.FirstOrDefault(c => string.Equals(c.Name, column.Header));
                if (columnSettings != null)
                {
                    // A negative stored index is not copied, so the column keeps the index it was
                    // constructed with.
                    if (columnSettings.VisibleIndex >= 0)
                    {
                        column.VisibleIndex = columnSettings.VisibleIndex;
                    }
                    column.GroupIndex = columnSettings.GroupIndex;
                    column.Width = columnSettings.Width;
                    // A missing IsSortedAscending means unsorted; true and false map to ascending
                    // and descending.
                    column.SortOrder = columnSettings.IsSortedAscending.HasValue
                        ? (columnSettings.IsSortedAscending.Value
                            ? DevExpress.Data.ColumnSortOrder.Ascending
                            : DevExpress.Data.ColumnSortOrder.Descending)
                        : DevExpress.Data.ColumnSortOrder.None;

                    // Group sort order has no unsorted state: false always yields descending.
                    column.GroupSortOrder = columnSettings.IsGroupSortedAscending
                        ? DevExpress.Data.ColumnSortOrder.Ascending
                        : DevExpress.Data.ColumnSortOrder.Descending;
                    
                    column.SortIndex = columnSettings.SortIndex;
                }
            }
        }

        /// <summary>
        /// Passes the original column on as sender, and drops the change while events are blocked.
        /// </summary>
        private void ColumnGroupingInfoChanged(object sender, EventArgs e)
        {
            if (!eventsBlocker.EventsBlocked)
            {
                ColumnsGroupingChanged?.Invoke(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fixed columns are filtered out of the dialog list, so the dialog neither offers them nor
        /// returns them. If the dialog is cancelled, the existing columns come back unchanged and
        /// cancelled is true.
        /// </summary>
        public IEnumerable<ColumnViewModel> EditColumns(IEnumerable<string> defaultColumns,
            IEnumerable<string> fixedColumns,
            IList<ColumnViewModel> existingColumns, IEnumerable<ComponentViewModel> components,
            SearchResultSettings searchResultSettings, List<string> excludedColumns,
            out bool cancelled)
        {
            var columnsVisibilityState = GetColumnsVisibilityState(defaultColumns, existingColumns, components, excludedColumns).Where(col =>
                !fixedColumns.Contains(col.Header)).ToList();
            
            // GetVisibleColumns later reads VisibleIndex back from these same entries, so the
            // dialog's result is taken from this list.
            if (!EditColumnsVisibilityState(columnsVisibilityState))
            {
                cancelled = true;
                return existingColumns;
            }

            cancelled = false;
            return GetVisibleColumns(columnsVisibilityState, fixedColumns, existingColumns, searchResultSettings);
        }

        private bool EditColumnsVisibilityState(List<ColumnVisibilityExtViewModel> columnsVisibilityState)
        {
            return Controls.Wpf.SelectColumns.ShowDialog(columnsVisibilityState,
                true,
                new Controls.Wpf.Extensions.HelpWindowDecorator(optionsManager.StaticSettings.HelpServerName, null, null),
                     this.optionsManager.GetColumnSelectionRegKey(),
                     false);
        }

        private IEnumerable<ColumnViewModel> GetVisibleColumns(ICollection<ColumnVisibilityExtViewModel> columnsVisibility, IEnumerable<string> fixedColumns, ICollection<ColumnViewModel> existingColumns, SearchResultSettings searchResultSettings)
        {
            // Entries with a non-negative index are the chosen columns, in index order; new ones
            // are created flagged as coming from the selection dialog.
            var result = columnsVisibility.Where(e => e.VisibleIndex >= 0).OrderBy(e => e.VisibleIndex).Select(c => GetOrCreateColumnByName(c.Header, c.ParamName, existingColumns, searchResultSettings, true)).ToList();

            // Copies the dialog's index onto each column, overwriting the index a reused column
            // had or one applied from saved settings.
            foreach (var columnViewModel in result)
            {
                var isVisible = columnsVisibility.FirstOrDefault(col => string.Equals(col.Header, columnViewModel.Header));
                if (isVisible != null)
                {
                    columnViewModel.VisibleIndex = isVisible.VisibleIndex;
                }
            }

            return result;
        }

        /// <summary>
        /// Current columns come first, in visible order; visible ones are numbered from zero and
        /// hidden ones get -1. Component fields that are neither current columns nor excluded
        /// follow as hidden entries, sorted by name. Example: A visible, B hidden, C visible gives
        /// A=0, B=-1, C=1.
        /// </summary>
        private List<ColumnVisibilityExtViewModel> GetColumnsVisibilityState(IEnumerable<string> defaultColumns, ICollection<ColumnViewModel> columns,
            IEnumerable<ComponentViewModel> components, List<string> excludedColumns)
        {
            int visibleIndex = 0;
            var result = new List<ColumnVisibilityExtViewModel>();

            // Only current columns whose headers are default names are passed to ColumnSelector,
            // so their parameter names take precedence.
            var componentColumnNames = columnSelector
                .GetColumnNames(columns.Where(c => defaultColumns.Contains(c.Header)).ToList(),
                    components);


            foreach (var columnViewModel in columns.OrderBy(c => c.VisibleIndex))
            {
                result.Add(new ColumnVisibilityExtViewModel
                {
                    Header = columnViewModel.Header,
                    ParamName = columnViewModel.ParamName,
                    GroupIndex = columnViewModel.GroupIndex,
                    Visible = columnViewModel.Visible,
                    VisibleIndex = columnViewModel.Visible ? visibleIndex++ : -1
                });
            }

            var columnHeaders = new HashSet<string>(columns.Select(x => x.Header));

            foreach (var column in componentColumnNames.OrderBy(name => name.Key))
            {
                if (columnHeaders.Contains(column.Key) || excludedColumns.Contains(column.Key))
                {
                    continue;
                }

                result.Add(new ColumnVisibilityExtViewModel
                {
                    Header = column.Key,
                    ParamName = column.Value,
                    Visible = false,
                    VisibleIndex = -1
                });
            }
            return result;
        }

        /// <summary>
        /// A null argument on either side counts as a match; otherwise the counts must be equal and
        /// the headers must equal the saved names position by position, in list order rather than
        /// by stored index.
        /// </summary>
        public bool ColumnsMatchWithSettings(IList<ColumnViewModel> columns, SearchResultSettings searchResultSettings)
        {
            if (searchResultSettings == null || columns == null)
            {
                return true;
            }

            if (columns.Count != searchResultSettings.VisibleColumns.Count)
            {
                return false;
            }

            for (int i = 0; i < columns.Count; i++)
            {
                if (searchResultSettings.VisibleColumns[i].Name != columns[i].Header)
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Callers hold the returned object for the span during which grouping changes must not be
        /// forwarded.
        /// </summary>
        public IDisposable SuppressChangeEvents()
        {
            return eventsBlocker.DeclareBlock();
        }
    }
}
