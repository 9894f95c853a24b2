// Stand-in for SourceGrid: a plain WinForms control holding rows, columns, cells and selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    [Flags]
    public enum EditableMode { None = 0, Focus = 1, DoubleClick = 2, SingleClick = 4, AnyKey = 8, F2Key = 16, Default = DoubleClick | AnyKey | F2Key }

    [Flags]
    public enum AutoSizeMode { None = 0, EnableAutoSize = 1, EnableStretch = 2, MinimumSize = 4, Default = EnableAutoSize | EnableStretch }

    public enum GridSelectionMode { Cell, Row, Column }

    public enum CellOptimizeMode { Both, ForRows, ForColumns }

    public struct Position : IEquatable<Position>
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }

        public bool IsEmpty() => Row < 0 || Column < 0;
        public bool Equals(Position other) => Row == other.Row && Column == other.Column;
        public override bool Equals(object obj) => obj is Position p && Equals(p);
        public override int GetHashCode() => Row * 397 ^ Column;
        public static bool operator ==(Position a, Position b) => a.Equals(b);
        public static bool operator !=(Position a, Position b) => !a.Equals(b);
    }

    /// <summary>A cell of a grid at a position.</summary>
    public struct CellContext
    {
        public CellContext(Grid grid, Position position, ICell cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public CellContext(Grid grid, Position position)
            : this(grid, position, grid?.GetCell(position))
        {
        }

        public Grid Grid { get; }
        public Position Position { get; }
        public ICell Cell { get; }

        public object Value
        {
            get => (Cell as Cell)?.Value;
            set
            {
                if (Cell is Cell c)
                    c.Value = value;
            }
        }

        public string DisplayText => (Cell as Cell)?.DisplayText ?? "";

        /// <summary>Closes the cell's open editor (keeping or, with cancel, dropping the edit); false when none is open.</summary>
        public bool EndEdit(bool cancel)
        {
            var editor = Cell?.Editor;
            if (editor == null || !editor.IsEditing)
                return false;
            editor.IsEditing = false;
            return true;
        }

        /// <summary>The cells the cell covers, from its position over its spans.</summary>
        public Range CellRange
        {
            get
            {
                var c = Cell as Cell;
                return new Range(Position, new Position(Position.Row + (c?.RowSpan ?? 1) - 1, Position.Column + (c?.ColumnSpan ?? 1) - 1));
            }
        }
    }

    public struct Range
    {
        public Range(Position start, Position end)
        {
            Start = start;
            End = end;
        }

        public Position Start { get; }
        public Position End { get; }
    }

    public class RowInfo
    {
        internal RowInfo(int index)
        {
            Index = index;
        }

        public int Index { get; internal set; }
        public int Height { get; set; } = 20;
        public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.Default;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public class ColumnInfo
    {
        internal ColumnInfo(int index)
        {
            Index = index;
        }

        public int Index { get; internal set; }
        public int Width { get; set; } = 80;
        public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.Default;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public class RowInfoCollection : IEnumerable<RowInfo>
    {
        internal readonly List<RowInfo> Items = new List<RowInfo>();
        private readonly Grid grid;

        internal RowInfoCollection(Grid grid)
        {
            this.grid = grid;
        }

        public int Count => Items.Count;
        public RowInfo this[int index] => Items[index];

        public void Remove(int index) => grid.RemoveRows(index, 1);

        public IEnumerator<RowInfo> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnInfoCollection : IEnumerable<ColumnInfo>
    {
        internal readonly List<ColumnInfo> Items = new List<ColumnInfo>();

        public int Count => Items.Count;
        public ColumnInfo this[int index] => Items[index];

        public void HideColumn(int index) => Items[index].Visible = false;
        public void ShowColumn(int index) => Items[index].Visible = true;

        public IEnumerator<ColumnInfo> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SortRangeRowsEventArgs : EventArgs
    {
        public SortRangeRowsEventArgs(int keyColumn, bool ascending)
        {
            KeyColumn = keyColumn;
            Ascending = ascending;
        }

        public int KeyColumn { get; }
        public bool Ascending { get; }
    }

    public delegate void SortRangeRowsEventHandler(object sender, SortRangeRowsEventArgs e);

    public class RangeRegionChangedEventArgs : EventArgs
    {
    }

    public class Selection
    {
        private readonly Grid grid;
        private readonly HashSet<Position> cells = new HashSet<Position>();

        internal Selection(Grid grid)
        {
            this.grid = grid;
        }

        public event EventHandler<RangeRegionChangedEventArgs> SelectionChanged;

        public bool EnableMultiSelection { get; set; } = true;
        public Position ActivePosition { get; private set; } = Position.Empty;

        /// <summary>In row mode a cell selects its whole row.</summary>
        public void SelectCell(Position position, bool select)
        {
            var positions = grid.SelectionMode == GridSelectionMode.Row
                ? Enumerable.Range(0, grid.ColumnsCount).Select(c => new Position(position.Row, c))
                : new[] { position };
            if (select && !EnableMultiSelection)
                cells.Clear();
            foreach (var p in positions)
            {
                if (select)
                    cells.Add(p);
                else
                    cells.Remove(p);
            }
            if (select)
                ActivePosition = position;
            SelectionChanged?.Invoke(this, new RangeRegionChangedEventArgs());
        }

        public void SelectRow(int row, bool select)
        {
            foreach (var c in Enumerable.Range(0, grid.ColumnsCount))
            {
                if (select)
                    cells.Add(new Position(row, c));
                else
                    cells.Remove(new Position(row, c));
            }
            if (select)
                ActivePosition = new Position(row, 0);
            SelectionChanged?.Invoke(this, new RangeRegionChangedEventArgs());
        }

        public void ResetSelection(bool maintainFocus)
        {
            cells.Clear();
            if (!maintainFocus)
                ActivePosition = Position.Empty;
            SelectionChanged?.Invoke(this, new RangeRegionChangedEventArgs());
        }

        public bool IsSelectedCell(Position position) => cells.Contains(position);

        public int[] GetSelectionRows() => cells.Select(p => p.Row).Distinct().OrderBy(r => r).ToArray();

        internal void Shift(int row, int count)
        {
            var moved = cells.Where(p => p.Row >= row).ToList();
            foreach (var p in moved)
                cells.Remove(p);
            foreach (var p in moved)
                if (p.Row + count >= row)
                    cells.Add(new Position(p.Row + count, p.Column));
        }
    }

    public class Grid : UserControl
    {
        private readonly Dictionary<Position, ICell> cells = new Dictionary<Position, ICell>();

        public Grid()
        {
            Rows = new RowInfoCollection(this);
            Columns = new ColumnInfoCollection();
            Selection = new Selection(this);
        }

        public RowInfoCollection Rows { get; }
        public ColumnInfoCollection Columns { get; }
        public Selection Selection { get; }
        public GridSelectionMode SelectionMode { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public bool EnableSort { get; set; }
        public bool AutoStretchColumnsToFitWidth { get; set; }
        public int FixedRows { get; set; }
        public int FixedColumns { get; set; }
        public string ToolTipText { get; set; }

        public int RowsCount
        {
            get => Rows.Count;
            set
            {
                if (value > Rows.Count)
                    InsertRows(Rows.Count, value - Rows.Count);
                else if (value < Rows.Count)
                    RemoveRows(value, Rows.Count - value);
            }
        }

        public int ColumnsCount
        {
            get => Columns.Count;
            set
            {
                while (Columns.Items.Count < value)
                    Columns.Items.Add(new ColumnInfo(Columns.Items.Count));
                if (value < Columns.Items.Count)
                {
                    Columns.Items.RemoveRange(value, Columns.Items.Count - value);
                    foreach (var key in cells.Keys.Where(k => k.Column >= value).ToList())
                        cells.Remove(key);
                }
            }
        }

        /// <summary>The cell at a position; setting one places it (null removes it).</summary>
        public ICell this[int row, int column]
        {
            get => cells.TryGetValue(new Position(row, column), out var c) ? c : null;
            set
            {
                var position = new Position(row, column);
                if (value == null)
                {
                    cells.Remove(position);
                    return;
                }
                cells[position] = value;
                if (value is Cell cell)
                    cell.Bind(this, Rows.Items.ElementAtOrDefault(row), Columns.Items.ElementAtOrDefault(column));
            }
        }

        public event SortRangeRowsEventHandler SortedRangeRows;

        public ICell GetCell(int row, int column) => this[row, column];

        public CellContext GetContext(int row, int column) => new CellContext(this, new Position(row, column), this[row, column]);

        /// <summary>The cell position under a client point, from the row heights and column widths.</summary>
        public Position PositionAtPoint(System.Drawing.Point point)
        {
            int Find(IEnumerable<int> sizes, int offset)
            {
                var index = 0;
                foreach (var size in sizes)
                {
                    if (offset < size)
                        return index;
                    offset -= size;
                    index++;
                }
                return -1;
            }
            var row = point.Y < 0 ? -1 : Find(Rows.Items.Where(r => r.Visible).Select(r => r.Height), point.Y);
            var column = point.X < 0 ? -1 : Find(Columns.Items.Where(c => c.Visible).Select(c => c.Width), point.X);
            return row < 0 || column < 0 ? Position.Empty : new Position(row, column);
        }

        public void InvalidateCell(Position position) => Invalidate();

        private bool sortAscending;

        /// <summary>A press goes to the controllers of the cell under the pointer.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var position = PositionAtPoint(e.Location);
            if (GetCell(position) is Cell cell)
                foreach (var controller in cell.Controllers.OfType<Cells.Controllers.ControllerBase>().ToList())
                    controller.OnMouseDown(GetContext(position.Row, position.Column), e);
        }

        /// <summary>A click goes to the cell's controllers; on a column header it sorts the rows below.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var position = PositionAtPoint(e.Location);
            if (!(GetCell(position) is Cell cell))
                return;
            foreach (var controller in cell.Controllers.OfType<Cells.Controllers.ControllerBase>().ToList())
                controller.OnClick(GetContext(position.Row, position.Column), e);
            if (cell is Cells.ColumnHeader header && EnableSort && RowsCount > FixedRows + 1)
            {
                sortAscending = !sortAscending;
                SortRangeRows(FixedRows, RowsCount - 1, position.Column, sortAscending,
                    header.SortComparer ?? Comparer<object>.Create((a, b) => string.Compare((a as Cell)?.DisplayText, (b as Cell)?.DisplayText, StringComparison.CurrentCulture)));
            }
        }

        /// <summary>A double click goes to the controllers of the cell under the pointer.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var position = PositionAtPoint(e.Location);
            if (GetCell(position) is Cell cell)
                foreach (var controller in cell.Controllers.OfType<Cells.Controllers.ControllerBase>().ToList())
                    controller.OnDoubleClick(GetContext(position.Row, position.Column), e);
        }

        /// <summary>Sorts the rows between startRow and endRow by a column, then reports it.</summary>
        private void SortRangeRows(int startRow, int endRow, int keyColumn, bool ascending, IComparer comparer)
        {
            var rows = Enumerable.Range(startRow, endRow - startRow + 1)
                .Select(r => (Key: this[r, keyColumn], Cells: Enumerable.Range(0, ColumnsCount).Select(c => this[r, c]).ToList()))
                .ToList();
            var sorted = rows.OrderBy(r => r.Key, Comparer<ICell>.Create((a, b) => comparer.Compare(a, b))).ToList();
            if (!ascending)
                sorted.Reverse();
            for (var i = 0; i < sorted.Count; i++)
                for (var c = 0; c < ColumnsCount; c++)
                    this[startRow + i, c] = sorted[i].Cells[c];
            SortedRangeRows?.Invoke(this, new SortRangeRowsEventArgs(keyColumn, ascending));
        }
        public ICell GetCell(Position position) => this[position.Row, position.Column];

        internal Position PositionOf(ICell cell) => cells.FirstOrDefault(e => ReferenceEquals(e.Value, cell)).Key;

        internal void InsertRows(int index, int count)
        {
            foreach (var entry in cells.Where(e => e.Key.Row >= index).OrderByDescending(e => e.Key.Row).ToList())
            {
                cells.Remove(entry.Key);
                cells[new Position(entry.Key.Row + count, entry.Key.Column)] = entry.Value;
            }
            for (var i = 0; i < count; i++)
                Rows.Items.Insert(index + i, new RowInfo(index + i));
            Renumber();
            Selection.Shift(index, count);
        }

        internal void RemoveRows(int index, int count)
        {
            foreach (var key in cells.Keys.Where(k => k.Row >= index && k.Row < index + count).ToList())
                cells.Remove(key);
            foreach (var entry in cells.Where(e => e.Key.Row >= index + count).OrderBy(e => e.Key.Row).ToList())
            {
                cells.Remove(entry.Key);
                cells[new Position(entry.Key.Row - count, entry.Key.Column)] = entry.Value;
            }
            Rows.Items.RemoveRange(index, count);
            Renumber();
            Selection.Shift(index + count, -count);
        }

        private void Renumber()
        {
            for (var i = 0; i < Rows.Items.Count; i++)
                Rows.Items[i].Index = i;
        }

        /// <summary>Widths follow the longest text of each auto-sized column (7 pixels a character).</summary>
        public void AutoSizeCells()
        {
            foreach (var column in Columns.Items.Where(c => (c.AutoSizeMode & SourceGrid.AutoSizeMode.EnableAutoSize) != 0))
            {
                var texts = cells.Where(e => e.Key.Column == column.Index).Select(e => (e.Value as Cell)?.DisplayText ?? "");
                column.Width = Math.Max(20, texts.Select(t => t.Length * 7 + 8).DefaultIfEmpty(20).Max());
            }
        }

        /// <summary>Moves the focus cell from one position to another.</summary>
        public void ChangeMouseDownCell(Position previous, Position next)
        {
            if (!next.IsEmpty())
                Selection.SelectCell(next, true);
        }
    }
}
