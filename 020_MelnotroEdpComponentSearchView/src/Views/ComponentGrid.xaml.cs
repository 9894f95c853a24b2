/*
 * Code-behind for a resource dictionary of grid templates; its handlers are wired from XAML.
 * Unbound column cells are filled from the row's ComponentViewModel indexer. Each table view's
 * Loaded and Unloaded attach and detach watchers on its VisibleColumns and ShowGroupPanel
 * properties. When the visible columns change, columns flagged NeedsBestFit in the
 * SearchResultViewModel are best-fitted. Hiding the group panel removes all grouping. The other
 * handlers make Shift plus the wheel scroll horizontally and keep the trailing last row from being
 * focused or chosen by End.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Grid;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Grid = Melnotro.Controls.Wpf.Grid;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace Melnotro.Edp.ComponentSearch.View.Views
{
    /// <summary>
    /// Provides templates and binding for ComponentGrid
    /// </summary>
    public partial class ComponentGrid : ResourceDictionary
    {
        private DependencyPropertyDescriptor visibleColumnsPropertyDescriptor;
        private DependencyPropertyDescriptor showGroupPanelPropertyDescriptor;

        public ComponentGrid()
        {
            InitializeComponent();
        }

        private void GridControlCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            // Only get requests are served, so values set through an unbound column are not
            // written back to the row.
            if (!e.IsGetData)
                return;
            // Rows that are not a ComponentViewModel, such as a LastRowViewModel, are skipped and
            // their cell keeps no value.
            var rowToEdit = (sender as Grid)?.GetRowByListIndex(e.ListSourceRowIndex) as ComponentViewModel;
            if (rowToEdit == null)
                return;
            e.Value = rowToEdit[e.Column.FieldName];
        }

        private void TableViewOnLoaded(object sender, RoutedEventArgs e)
        {
            // A property descriptor is used because the grid view raises no event of its own when
            // these properties change.
            visibleColumnsPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(GridViewBase.VisibleColumnsProperty, typeof (GridViewBase));
            visibleColumnsPropertyDescriptor.AddValueChanged(sender as GridTableView, GridVisibleColumnsChanged);
            showGroupPanelPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(GridViewBase.ShowGroupPanelProperty, typeof(GridViewBase));
            showGroupPanelPropertyDescriptor.AddValueChanged(sender as GridTableView, ShowGroupPanelChanged);
        }

        private void TableViewOnUnloaded(object sender, RoutedEventArgs e)
        {
            // The null checks cover an Unloaded that arrives before any Loaded has set the
            // descriptors.
            visibleColumnsPropertyDescriptor?.RemoveValueChanged(sender as GridTableView, GridVisibleColumnsChanged);
            showGroupPanelPropertyDescriptor?.RemoveValueChanged(sender as GridTableView, ShowGroupPanelChanged);
        }

        private void GridVisibleColumnsChanged(object sender, EventArgs e)
        {
            var gridView = sender as GridTableView;
            if (gridView?.DataContext == null)
                return;
            // The DataContext must be a SearchContextViewModel; any other non-null type makes this
            // cast throw.
            var visibleColumns = ((SearchContextViewModel) gridView.DataContext).SearchResultViewModel.Columns;
            foreach (GridColumn gridColumn in gridView.Grid.Columns)
            {
                // Grid columns are matched to view-model columns by Header equality, not by field
                // name.
                var column = visibleColumns.FirstOrDefault(col => Equals(col.Header, gridColumn.Header));
                // Best fit is deferred to a later dispatcher pass, and the flag is cleared there,
                // so each flagged column is fitted once until it is flagged again.
                if (column != null && column.NeedsBestFit)
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        gridView.BestFitColumn(gridColumn);
                        column.NeedsBestFit = false;
                    }));
            }
        }

        private void ShowGroupPanelChanged(object sender, EventArgs e)
        {
            var gridView = sender as GridTableView;
            // GroupedColumns is copied with ToList because UngroupBy changes that collection
            // during the loop.
            if (gridView != null && !gridView.ShowGroupPanel)
                foreach (var c in gridView.GroupedColumns.ToList())
                    gridView.Grid.UngroupBy(c);
        }

        /// <summary>
        /// Handling PreviewMouseWheel event of component grid with using shift key to fix problem of horizontal scrolling
        /// for execessive mouse devices (such as Razer Imperator). Needed to be done due to DevExpress bug, which can't
        /// process horizontal scrolling correctly for such devices.
        /// </summary>
        /// <param name="sender">
        /// Even sender (component grid)
        /// </param>
        /// <param name="e">
        /// Event arguments, which contain in-depended information about event (mouse wheel direction, etc)
        /// </param>
        private void ComponentsGridOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The mask test is true even when other modifiers are held together with Shift.
            var isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            if (isShiftPressed)
            {
                var scrollViewer = (ScrollViewer)((GridControl)sender).View?.ScrollContentPresenter?.TemplatedParent;
                if (scrollViewer != null)
                {
                    // A positive Delta scrolls left and a negative one right, one line step per
                    // unit of Delta, so a standard notch of 120 makes 120 LineLeft calls.
                    var factor = e.Delta > 0 ? scrollViewer.LineLeft : (Action)scrollViewer.LineRight;
                    for (var cnt = 0; cnt < Math.Abs(e.Delta); cnt++)
                        factor.Invoke();
                }
                // The event is handled even when no scroll viewer is found, so Shift plus the
                // wheel never scrolls the grid vertically.
                e.Handled = true;
            }
        }

        private void OnFocusedRowChanging(object sender, GridFocusedRowChangingArgs args)
        {
            if (args.NewRowData is LastRowViewModel && sender is TableView)
                args.Cancel = true;
        }

        private void TableViewOnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.End && sender is TableView)
            {
                // If ItemsSource is not an ObservableCollectionEx<IGridRow>, End keeps its default
                // behaviour; with 5 items including a last row, items[3] is selected.
                var items = ((TableView)sender).Grid.ItemsSource as ObservableCollectionEx<IGridRow>;
                // With a trailing last row present, End selects the row just before it (index
                // Count - 2) instead of the last row; the count check keeps that index valid.
                if (items != null && items.Count > 1 && items.Any(r => r.IsLastRow))
                {
                    ((TableView)sender).Grid.SelectedItems = new List<IGridRow> {items[items.Count - 2]};
                    ((TableView)sender).ScrollIntoView(((TableView)sender).Grid.SelectedItem);
                    ((TableView) sender).Focus();
                    // The key is marked handled only in this branch, so the grid's own End
                    // handling runs in every other case.
                    e.Handled = true;
                }
            }
        }
    }
}
