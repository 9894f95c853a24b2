/*
 * Adds spreadsheet-style selection to a table view. Clicking the row indicator selects that row's
 * cells, clicking the top strip of a column header selects the column, and clicking the header
 * area outside any column selects everything. QueryCursor shows a custom arrow over the row and
 * column zones, and PreviewMouseDown performs the matching selection using the same hit tests, so
 * the cursor and the click agree. Clicks handled here don't go on to the grid's own mouse
 * handling.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Server.Utils;
using LibraryMigrator.Server.Properties;
using System;
using System.Linq;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    public class SelectLikeExcelBehavior : Behavior<GridTableView>
    {
        /// <summary>
        /// Cursors are built once, from resource bytes, as a pair that For resolves against the
        /// given grid.
        /// </summary>
        static DpiDepended<Cursor> ColumnSelectionCursor { get; } =
            new DpiDepended<Cursor>(LoadCursor(Resources.boldArrowVertLowDpi), LoadCursor(Resources.boldArrowVertHighDpi));

        static DpiDepended<Cursor> RowSelectionCursor { get; } = 
            new DpiDepended<Cursor>(LoadCursor(Resources.boldArrowToRightLowDpi), LoadCursor(Resources.boldArrowToRightHighDpi));

        GridControl Grid => AssociatedObject.Grid;
        GridTableView View => AssociatedObject;

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.PreviewMouseDown += Grid_PreviewMouseDown;
            Grid.QueryCursor += Grid_QueryCursor;
        }

        protected override void OnDetaching()
        {
            Grid.QueryCursor -= Grid_QueryCursor;
            Grid.PreviewMouseDown -= Grid_PreviewMouseDown;
            base.OnDetaching();
        }

        static Cursor LoadCursor(byte[] bytes)
        {
            // The using block disposes the stream right after the cursor is constructed from it.
            using (var stream = new System.IO.MemoryStream(bytes))
                return new Cursor(stream);
        }

        void Grid_QueryCursor(object sender, QueryCursorEventArgs e)
        {
            var hitInfo = View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo == null) return;
            // The row zone is tested before the column zone. Setting Handled stops later handlers
            // from changing the chosen cursor.
            if (IsInRowSelectionArea(hitInfo))
            {
                e.Cursor = RowSelectionCursor.For(Grid);
                e.Handled = true;
            }
            else if (IsInColumnSelectionArea(hitInfo, e))
            {
                e.Cursor = ColumnSelectionCursor.For(Grid);
                e.Handled = true;
            }
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only left-button presses select. The tests run from whole table to row to column,
            // and the first match wins.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            var hitInfo = View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo == null)
                return;
            if (IsInAllTableSelectionArea(hitInfo))
            {
                SelectAll();
                e.Handled = true;
                return;
            }
            if (IsInRowSelectionArea(hitInfo))
            {
                SelectRow(hitInfo.RowHandle);
                e.Handled = true;
                return;
            }
            if (IsInColumnSelectionArea(hitInfo, e))
            {
                SelectColumn(hitInfo.Column);
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// The whole-table zone is the header area to the left or right of the columns, where no
        /// column is hit.
        /// </summary>
        bool IsInAllTableSelectionArea(TableViewHitInfo hitInfo) => 
            (hitInfo.HitTest == TableViewHitTest.VarHeaderLeft || hitInfo.HitTest == TableViewHitTest.VarHeaderRight) && hitInfo.Column == null;

        bool IsInRowSelectionArea(TableViewHitInfo hitInfo) =>
            hitInfo.HitTest == TableViewHitTest.IndicatorRowCell;

        bool IsInColumnSelectionArea(TableViewHitInfo hitInfo, MouseEventArgs e)
        {
            var column = hitInfo.Column;
            // Fixed columns never take column selection.
            if (column == null || column.Fixed != FixedStyle.None)
                return false;
            if (hitInfo.HitTest != TableViewHitTest.HeaderPanel)
                return false;
            var originalSource = e.OriginalSource as DependencyObject;
            var headerUnderMouse = originalSource?.VisualParents().OfType<GridColumnHeader>().FirstOrDefault();
            if (headerUnderMouse == null)
                return false;
            // Only the top fifth of the header counts, which leaves the rest for the header's
            // usual clicks. With a 25-unit header, the pointer must be less than 5 units from its
            // top.
            return Math.Abs(e.GetPosition(headerUnderMouse).Y) < (headerUnderMouse.ActualHeight / 5d);
        }

        void SelectAll()
        {
            Grid.SelectAll();
        }

        void SelectRow(int rowHandle)
        {
            if (View.VisibleColumns.Count == 0) return;
            // Selects the row's cells from the first to the last visible column.
            View.SelectCells(rowHandle, View.VisibleColumns.First(), rowHandle, View.VisibleColumns.Last());
        }

        void SelectColumn(GridColumn column)
        {
            Grid.BeginSelection();
            try
            {
                // Holding Ctrl or Shift adds the column to the existing selection; otherwise the
                // selection is cleared first. BeginSelection and EndSelection group these changes,
                // and the finally block closes the group even if one fails.
                if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control && (Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                    Grid.UnselectAll();

                // Selects from handle 0 to the handle of the last visible row in this column, then
                // makes the column current.
                var lastRowHandle = Grid.GetRowHandleByVisibleIndex(Grid.VisibleRowCount - 1);
                View.SelectCells(0, column, lastRowHandle, column);
                Grid.CurrentColumn = column;
            }
            finally
            {
                Grid.EndSelection();
            }
        }
    }
}
