/*
 * Replaces the grid's clipboard paste with a spreadsheet-style one. Tab- and CRLF-separated text
 * is laid out as a block that starts at the top-left of the selection and fills cells to the right
 * and downward. TextTable turns the clipboard text into rows of cells, and GridCellIterator walks
 * the grid's visible columns and rows from that origin, writing each value. The whole paste runs
 * inside one data-update batch and between the view's begin and end cells-change commands.
 * CanPaste checks whether the clipboard has text and the selection holds any editable cell.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    public class PasteCellsBehavior : Behavior<GridTableView>
    {
        public GridControl Grid => AssociatedObject.Grid;
        public GridTableView View => AssociatedObject;

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.PastingFromClipboard += Grid_PastingFromClipboard;
        }

        protected override void OnDetaching()
        {
            Grid.PastingFromClipboard -= Grid_PastingFromClipboard;
            base.OnDetaching();
        }

        void Grid_PastingFromClipboard(object sender, PastingFromClipboardEventArgs e)
        {
            // While an editor is open, the editor handles the paste itself. Handled is set only
            // when TryPaste wrote something, so otherwise the grid's own paste still runs.
            if (Grid.View.ActiveEditor != null) return;
            e.Handled = TryPaste();
        }

        public bool TryPaste()
        {
            var textTable = new TextTable(Clipboard.GetText());
            // Empty clipboard text gives no rows: "" splits into one empty line, which TextTable
            // drops.
            if (textTable.Cells.Length == 0 || textTable.Cells.All(row => row.Length == 0))
                return false;
            
            Grid.BeginDataUpdate();
            CellsHelper.GetBeginCellsChangeCommand(View)?.Execute(null);
            try
            {
                var iterator = GridCellIterator.FromLeftTopOfSelection(Grid);
                // With no selected cell and no current column there is nowhere to paste.
                if (iterator.Column == null) return false;
                // Each clipboard row restarts at the origin column. Values past the last visible
                // column are dropped, and running out of visible rows ends the paste. For example,
                // a two-row, three-value block pasted at the fifth of six visible columns fills
                // only the fifth and sixth columns of two rows.
                foreach (string[] row in textTable.Cells)
                {
                    iterator.ResetColumn();
                    foreach (string value in row)
                    {
                        // A cell in a column that disallows editing is skipped but still uses up
                        // its value, which keeps the rest of the block aligned.
                        if (CanEditCell(iterator.RowObject, iterator.Column))
                            iterator.SetText(value);
                        if (!iterator.TryMoveNextColumn()) break;
                    }
                    if (!iterator.TryMoveNextRow()) break;
                }
            }
            finally
            {
                CellsHelper.GetEndCellsChangeCommand(View)?.Execute(null);
                Grid.EndDataUpdate();
            }
            return true;
        }

        public bool CanPaste()
        {
            return Clipboard.ContainsText() && 
                GridCellIterator.GetSelectedCellsInfo(Grid).Any(cell => CanEditCell(cell.RowObject, cell.Column));
        }

        private bool CanEditCell(object rowObject, ColumnBase column)
        {
            // A column is editable unless AllowEditing is explicitly False, so the default value
            // counts as editable.
            return column.AllowEditing != DevExpress.Utils.DefaultBoolean.False;
        }

        private class TextTable
        {
            static readonly string[] separator = new string[] { "\r\n" };

            public string[][] Cells { get; }

            public TextTable(string text)
            {
                var rows = new List<string[]>();
                // Rows are split on CRLF only, so a lone LF stays inside a cell. A trailing empty
                // line is dropped: "a\tb\r\nc\r\n" splits into "a\tb", "c" and "", which gives two
                // rows, [a, b] and [c].
                List<string> rowStrs = text.Split(separator, StringSplitOptions.None).ToList();
                if (rowStrs.Count > 0 && string.IsNullOrEmpty(rowStrs[rowStrs.Count - 1]))
                    rowStrs.RemoveAt(rowStrs.Count - 1);
                foreach (string rowStr in rowStrs)
                {
                    var row = rowStr.Split('\t');
                    rows.Add(row);
                }
                Cells = rows.ToArray();
            }
        }

        private class GridCellIterator
        {
            public struct CellInfo
            {
                public ColumnBase Column { get; }
                public object RowObject { get; }

                public CellInfo(ColumnBase column, object rowObject)
                {
                    Column = column;
                    RowObject = rowObject;
                }
            }

            /// <summary>
            /// originCol and originRowHandle stay fixed at the starting cell, while rowHandle and
            /// col move as the iterator advances. ResetColumn returns to the origin column.
            /// </summary>
            readonly GridControl grid;
            readonly GridColumn originCol;
            readonly int originRowHandle;
            int rowHandle;
            GridColumn col;

            private GridCellIterator(GridControl grid, int rowHandle, GridColumn col)
            {
                this.grid = grid;
                this.originCol = col;
                this.originRowHandle = rowHandle;
                this.rowHandle = rowHandle;
                this.col = col;
            }

            public object RowObject => grid.GetRow(rowHandle);
            public ColumnBase Column => col;

            public static IEnumerable<CellInfo> GetSelectedCellsInfo(GridControl grid)
            {
                // Uses the selected cells of a table or tree-list view. Only when neither cast
                // yields a list does it fall back to the focused cell, and it returns an empty
                // sequence if there is no current column or the focused handle is negative.
                var cells = (grid.View as TableView)?.GetSelectedCells();
                if (cells != null)
                    return cells.Select(c => new CellInfo(c.Column, grid.GetRow(c.RowHandle)));
                var treeCells = (grid.View as TreeListView)?.GetSelectedCells();
                if (treeCells != null)
                    return treeCells.Select(c => new CellInfo(c.Column, grid.GetRow(c.RowHandle)));
                if (grid.CurrentColumn == null || grid.View.FocusedRowHandle < 0)
                    return Enumerable.Empty<CellInfo>();
                return new CellInfo(grid.CurrentColumn, grid.GetRow(grid.View.FocusedRowHandle)).Yield();
            }

            public static GridCellIterator FromLeftTopOfSelection(GridControl grid)
            {
                ColumnBase col;
                int rowHandle;
                var cells = (grid.View as TableView)?.GetSelectedCells();
                // The origin takes the leftmost column by visible index and the smallest row
                // handle among the selected cells, which can come from different cells. With no
                // selected cells it uses the current column and the focused row, and the column
                // may then be null.
                if (cells != null && cells.Any())
                {
                    col = cells.MinBy(c => c.Column.VisibleIndex).Column;
                    rowHandle = cells.Min(c => c.RowHandle);
                }
                else
                {
                    var treeCells = (grid.View as TreeListView)?.GetSelectedCells();
                    if (treeCells != null && treeCells.Any())
                    {
                        col = treeCells.MinBy(c => c.Column.VisibleIndex).Column;
                        rowHandle = treeCells.Min(c => c.RowHandle);
                    }
                    else
                    {
                        col = grid.CurrentColumn;
                        rowHandle = grid.View.FocusedRowHandle;
                    }
                }
                return new GridCellIterator(grid, rowHandle, (GridColumn)col);
            }

            public bool TryMoveNextColumn()
            {
                IList<GridColumn> columns;
                // Columns are taken in visible order, and the current column must be among them or
                // the move throws. At the last column the method returns false and leaves col
                // unchanged.
                if (grid.View is GridTableView tableView)
                    columns = tableView.VisibleColumns;
                else if (grid.View is GridTreeView treeView)
                    columns = treeView.VisibleColumns.Cast<GridColumn>().ToList();
                else
                    throw new InvalidOperationException("Unknown type of Grid.View");

                int i = columns.IndexOf(col);
                if (i < 0) throw new InvalidOperationException();
                if (i + 1 >= columns.Count) return false;
                col = columns[i + 1];
                return true;
            }

            public void SetText(object value)
            {
                // A value the column cannot convert raises FormatException and is left unset, so
                // one bad value does not stop the paste.
                try
                {
                    grid.SetCellValue(rowHandle, col, value);
                }
                catch (FormatException) {}
            }

            public bool TryMoveNextRow()
            {
                // Moves by visible index, so only displayed rows are visited: with 10 visible
                // rows, a row at visible index 9 returns false.
                int visibleIndex = grid.GetRowVisibleIndexByHandle(rowHandle);
                if (visibleIndex >= grid.VisibleRowCount - 1) return false;
                rowHandle = grid.GetRowHandleByVisibleIndex(visibleIndex + 1);
                return true;
            }

            public void ResetRow()
            {
                rowHandle = originRowHandle;
            }

            public void ResetColumn()
            {
                col = originCol;
            }
        }
    }
}
