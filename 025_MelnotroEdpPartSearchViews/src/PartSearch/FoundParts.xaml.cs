/*
 * Hosts the found-parts grid (PartsGrid) and connects it to the PartSearchViewModel it is bound
 * to. When the DataContext changes, the control registers itself as the model's GridView, and
 * Subscribe lets an IGridEventSource drive row selection and master-row expansion. Grid events go
 * the other way too: selection changes and context-menu openings call into the model. A
 * LastRowViewModel placeholder row is kept from being focused, given no unbound values and handled
 * apart in sorting. Commands copy the selection, clear sorting and best-fit either the column last
 * right-clicked or all columns.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Common;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.GridFilter.Attached;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class FoundParts : UserControl, IFoundPartsGridView
    {
        /// <summary>
        /// Column under the pointer at the last right-click in the data area, or null. It is both
        /// the target of ColumnBestFitCommand and the condition that enables it.
        /// </summary>
        private GridColumn lastTargetColumn;

        public FoundParts()
        {
            // The commands are created before InitializeComponent, so they already exist while the
            // markup is built.
            ClearSortingCommand = new DelegateCommand(ClearSorting, CanClearSorting);
            ColumnBestFitCommand = new DelegateCommand(() => BestFitColumn(lastTargetColumn), () => lastTargetColumn != null);
            // Passing null makes BestFitColumn size every column; this is enabled whenever the
            // grid has at least one column.
            BestFitAllColumnsCommand = new DelegateCommand(() => BestFitColumn(null), CanDoBestFit);

            var copyCommand = new CommandBinding(CopyCommand, CopySelection, CanCopySelection);
            // Registered per instance, so every FoundParts instance handles Copy through its own
            // PartsGrid.
            CommandBindings.Add(copyCommand);

            InitializeComponent();
        }

        public static RoutedUICommand CopyCommand { get; } = new RoutedUICommand("Copy", "CopyCommand", typeof(FoundParts));

        /// <summary>
        /// Null whenever DataContext is missing or is not a PartSearchViewModel, which is why
        /// handlers such as the selection handler use ?.
        /// </summary>
        public PartSearchViewModel Model => DataContext as PartSearchViewModel;

        public ICommand ClearSortingCommand { get; }
        public ICommand<object> ColumnBestFitCommand { get; }
        public ICommand BestFitAllColumnsCommand { get; }

        private void CanCopySelection(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null SelectedItems counts as nothing selected, so copying stays disabled.
            e.CanExecute = AnythingSelected(PartsGrid);
        }

        private void CopySelection(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be a ClipboardCopyMode; any other value, including null,
            // makes this unboxing cast throw.
            var mode = (ClipboardCopyMode) e.Parameter;

            CopySelectionImpl(PartsGrid, mode);
        }

        private bool AnythingSelected(GridControl grid) => 
            grid.SelectedItems != null && grid.SelectedItems.Count > 0;

        private void CopySelectionImpl(GridControl grid, ClipboardCopyMode mode)
        {
            // The grid's own copy mode is swapped only for this one copy and restored in finally,
            // so a failing CopyToClipboard does not leave the grid in the requested mode.
            var prevClipboardCopyMode = grid.ClipboardCopyMode;

            try
            {
                grid.ClipboardCopyMode = mode;
                grid.CopyToClipboard();
            }
            finally
            {
                grid.ClipboardCopyMode = prevClipboardCopyMode;
            }
        }

        private void PartsGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tableView = (GridTableView)PartsGrid.View;
            if (tableView == null)
            {
                return;
            }

            // Hit-testing the element under the pointer tells whether the right-click fell on a
            // data cell; clicks on headers or any other area clear the target, so a stale column
            // is not best-fitted.
            var hitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo.HitTest == TableViewHitTest.DataArea)
            {
                lastTargetColumn = hitInfo.Column;
            }
            else
            {
                lastTargetColumn = null;
            }
        }
        
        public void Subscribe(IGridEventSource eventSource)
        {
            eventSource.RowExpandAcquired += RowExpandAcquired;
            eventSource.RowSelectAcquired += RowSelectAcquired;
        }

        private bool CanClearSorting()
        {
            // Enabled only while at least one column is sorted.
            return PartsGrid.SortInfo.Count > 0;
        }

        private bool CanDoBestFit()
        {
            return PartsGrid.Columns.Count > 0;
        }
        private void ClearSorting()
        {
            PartsGrid.ClearSorting();
        }
        
        private void BestFitColumn(GridColumn column)
        {
            if (column == null)
            {
                ((GridTableView) PartsGrid.View).BestFitColumns();
                return;
            }

            ((GridTableView) PartsGrid.View).BestFitColumn(column);
        }

        /// <summary>
        /// Only the first selected handle is compared. With selection [5, 7], a request for 5
        /// returns and leaves both rows selected; a request for 7 clears the selection and selects
        /// only 7.
        /// </summary>
        private void RowSelectAcquired(object sender, RowEventArgs e)
        {
            var selection = PartsGridView.DataControl.GetSelectedRowHandles();
            if (selection != null && selection.Length != 0 && selection.First() == e.RowHandle)
            {
                return;
            }

            PartsGridView.DataControl.SelectedItems.Clear();
            PartsGridView.DataControl.SelectItem(e.RowHandle);
        }

        private void RowExpandAcquired(object sender, RowExpandEventArgs e)
        {
            // Applies the requested expanded or collapsed state to the master row with the given
            // handle.
            PartsGrid.SetMasterRowExpanded(e.RowHandle, e.IsExpanded);
        }

        private void Details_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ((UIElement)sender).BubbleUpWouseWheel(e);
            // Marking the event handled after passing it on keeps the detail element from also
            // scrolling itself.
            e.Handled = true;
        }

        private void FoundParts_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old model's GridView is cleared before the new one is set, so a model that is no
            // longer the DataContext keeps no reference to this control.
            if (e.OldValue is PartSearchViewModel model)
            {
                model.GridView = null;
            }

            if (e.NewValue is PartSearchViewModel newValue)
            {
                newValue.GridView = this;
            }
        }

        private void PartsGrid_OnSelectionChanged(object sender, DevExpress.Xpf.Grid.GridSelectionChangedEventArgs e)
        {
            Model?.OnSelectionChanged();
        }

        private void PartsGrid_OnCustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
        {
            // Only reads are served; when the grid writes an unbound value, nothing is stored.
            if (!e.IsGetData)
            {
                return;
            }

            // Rows that are not a FoundPartViewModel, or that are the LastRowViewModel
            // placeholder, get no value. Other rows answer through their indexer, keyed by the
            // column's field name.
            var part = (sender as Melnotro.Controls.Wpf.Grid)?.GetRowByListIndex(e.ListSourceRowIndex) as FoundPartViewModel;
            if (part == null || part is LastRowViewModel)
            {
                return;
            }

            e.Value = part[e.Column.FieldName];
        }

        private void OnShowFilterPopup(object sender, DevExpress.Xpf.Grid.FilterPopupEventArgs e)
        {
            // Only boolean columns have their filter list replaced, with "Yes" for true and "No"
            // for false. Other columns keep the grid's default popup.
            if(e.Column.FieldType != typeof(bool)) {return;}
            var source = new List<object>();
            source.Add(new CustomComboBoxItem()
            {
                DisplayValue = "Yes",
                EditValue = true
            });
            source.Add(new CustomComboBoxItem()
            {
                DisplayValue= "No",
                EditValue = false
            });
            e.ComboBoxEdit.ItemsSource = source;
        }

        private void OnCustomFilterDisplayText(object sender, CustomFilterDisplayTextEventArgs e)
        {
            // A null value leaves the display text unchanged.
            if(e.Value == null) {return;}
            var text = e.Value.ToString();
            // Replaces "Unchecked" before "Checked", since "Unchecked" contains "Checked".
            e.Value = text.Replace("[]", "Models").Replace("Unchecked", "No").Replace("Checked", "Yes");
        }
        
        private void ComponentsGridOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Without Shift the event is left unhandled, so the grid scrolls vertically as usual.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift) return;

            // The horizontal scroll viewer is found as the templated parent of the view's
            // ScrollContentPresenter. If any link in that chain is missing, the result is null and
            // nothing scrolls.
            var scrollViewer = (System.Windows.Controls.ScrollViewer)(sender as Melnotro.Controls.Wpf.Grid)?.View?.ScrollContentPresenter?.TemplatedParent;
            if (scrollViewer != null)
            {
                // The system's wheel line count per standard notch.
                var partialAction = e.Delta > 0 ? (Action)scrollViewer.LineLeft : scrollViewer.LineRight;
                // A positive delta scrolls left. The step count uses integer division: one notch
                // of 120 with WheelScrollLines 3 gives 120*3/120 = 3 LineLeft calls, while a delta
                // of 30 gives 90/120 = 0 steps.
                var steps = Math.Abs(e.Delta) * SystemParameters.WheelScrollLines / Mouse.MouseWheelDeltaForOneLine;
                for (var i = 0; i < steps; i++)
                {
                    partialAction();
                }
            }
            // Shift+wheel is marked handled even when no scroll viewer was found, so it never also
            // scrolls vertically.
            e.Handled = true;
        }

        private void PartsGridView_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The active part's export operations are refreshed just before the menu shows, so
            // their state matches that moment. With no active part, the menu opens without any
            // refresh.
            var part = Model.ActivePart;
            if (part == null)
            {
                return;
            }

            part.ExportOperation?.RefreshState();
            part.ExportWithParametersOperation?.RefreshState();
            part.ExportItemToLibOperation?.RefreshState();
        }
        
        private void OnFocusedRowChanging(object sender, GridFocusedRowChangingArgs args)
        {
            // Focus may not move onto the LastRowViewModel placeholder in a TableView, so the
            // focused row stays where it was.
            if (args.NewRowData is LastRowViewModel && sender is TableView)
            {
                args.Cancel = true;
            }
        }

        private void PartsGrid_OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // If either row is the placeholder, this handler decides the order and the sign
            // follows SortOrder. When the first row is the placeholder, ascending gives 1 and
            // descending gives -1; when only the second is, the signs swap. If both are
            // placeholders, the first branch decides. Two ordinary rows stay unhandled and use the
            // grid's default comparison.
            var x = e.Source.GetRowByListIndex(e.ListSourceRowIndex1);
            var y = e.Source.GetRowByListIndex(e.ListSourceRowIndex2);
            if (x is LastRowViewModel)
            {
                e.Result = e.SortOrder == ColumnSortOrder.Descending ? -1 : 1;
                e.Handled = true;
            }
            else if (y is LastRowViewModel)
            {
                e.Result = e.SortOrder == ColumnSortOrder.Descending ? 1 : -1;
                e.Handled = true;
            }
        }
    }
}
