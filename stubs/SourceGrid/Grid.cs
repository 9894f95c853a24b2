// Stand-in for SourceGrid: a plain WinForms control holding rows, columns, cells and selection, drawing its cells
// and opening their editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevAge.Windows.Forms;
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
            Grid.EndEdit(cancel);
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
        private Cells.Editors.EditorControlBase editing;

        public Grid()
        {
            Rows = new RowInfoCollection(this);
            Columns = new ColumnInfoCollection();
            Selection = new Selection(this);
            Selection.SelectionChanged += (s, e) => Invalidate();
            AutoScroll = true;
            DoubleBuffered = true;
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
                Invalidate();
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

        /// <summary>
        /// The cell position under a client point, from the row heights and column widths (a hidden row or column takes
        /// no room) and the scrolling.
        /// </summary>
        public Position PositionAtPoint(Point point)
        {
            point.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            var edges = Edges();
            int Find(int[] sums, int offset) => Enumerable.Range(0, sums.Length - 1).Where(i => offset >= sums[i] && offset < sums[i + 1]).DefaultIfEmpty(-1).First();
            var row = Find(edges.Rows, point.Y);
            var column = Find(edges.Columns, point.X);
            return row < 0 || column < 0 ? Position.Empty : new Position(row, column);
        }

        public void InvalidateCell(Position position) => Invalidate();

        private bool sortAscending;

        private bool IsHeader(Position position, Cell cell) =>
            cell is Cells.ColumnHeader || cell is RowHeader || position.Row < FixedRows || position.Column < FixedColumns;

        /// <summary>The rows' top edges and the columns' left edges, each ending with the whole height or width (a hidden one adds nothing).</summary>
        private (int[] Rows, int[] Columns) Edges()
        {
            int[] Sums(IEnumerable<int> sizes)
            {
                var edges = new List<int> { 0 };
                foreach (var size in sizes)
                    edges.Add(edges[edges.Count - 1] + size);
                return edges.ToArray();
            }
            return (Sums(Rows.Items.Select(r => r.Visible ? r.Height : 0)), Sums(Columns.Items.Select(c => c.Visible ? c.Width : 0)));
        }

        /// <summary>Where a cell is drawn, over its spans, before scrolling.</summary>
        private static Rectangle CellBounds(Position position, Cell cell, (int[] Rows, int[] Columns) edges)
        {
            int Edge(int[] sums, int index) => sums[Math.Min(index, sums.Length - 1)];
            return Rectangle.FromLTRB(Edge(edges.Columns, position.Column), Edge(edges.Rows, position.Row),
                Edge(edges.Columns, position.Column + cell.ColumnSpan), Edge(edges.Rows, position.Row + cell.RowSpan));
        }

        /// <summary>
        /// Draws each cell where its row and column are: its display text in its view's colours and alignment, a check box
        /// cell's box (greyed where it cannot be edited), a drop-down button on an editable list; headers raised, selected
        /// cells highlighted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var edges = Edges();
            var size = new Size(edges.Columns.Last(), edges.Rows.Last());
            if (AutoScrollMinSize != size)
                AutoScrollMinSize = size;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            foreach (var entry in cells.ToList())
                if (entry.Value is Cell cell)
                    PaintCell(e.Graphics, entry.Key, cell, CellBounds(entry.Key, cell, edges));
        }

        private void PaintCell(Graphics graphics, Position position, Cell cell, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            var view = cell.View as Cells.Views.Cell ?? new Cells.Views.Cell();
            bool header = IsHeader(position, cell);
            bool selected = !header && Selection.IsSelectedCell(position);
            using (var back = new SolidBrush(header ? SystemColors.Control : selected ? SystemColors.Highlight : view.BackColor))
                graphics.FillRectangle(back, bounds);
            if (header)
                ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.RaisedInner);
            else
                graphics.DrawLines(SystemPens.ControlLight, new[] { new Point(bounds.Left, bounds.Bottom - 1),
                    new Point(bounds.Right - 1, bounds.Bottom - 1), new Point(bounds.Right - 1, bounds.Top) });

            var textBounds = Rectangle.Inflate(bounds, -3, 0);
            string text = cell.DisplayText;
            if (cell is Cells.CheckBox checkBox)
            {
                text = checkBox.Caption;
                var box = new Rectangle(string.IsNullOrEmpty(text) ? bounds.Left + (bounds.Width - 13) / 2 : textBounds.Left,
                    bounds.Top + (bounds.Height - 13) / 2, 13, 13);
                var state = (checkBox.Editor?.EnableEdit == false ? ButtonState.Inactive : ButtonState.Normal) |
                    (checkBox.Checked == false ? ButtonState.Normal : ButtonState.Checked);
                if (checkBox.Checked == null)
                    ControlPaint.DrawMixedCheckBox(graphics, box, state);
                else
                    ControlPaint.DrawCheckBox(graphics, box, state);
                textBounds = Rectangle.FromLTRB(box.Right + 4, textBounds.Top, textBounds.Right, textBounds.Bottom);
            }
            else if (cell.Editor is Cells.Editors.ComboBox && cell.Editor.EnableEdit)
            {
                ControlPaint.DrawComboButton(graphics, new Rectangle(bounds.Right - 17, bounds.Top + 1, 16, bounds.Height - 3), ButtonState.Flat);
                textBounds.Width -= 17;
            }
            int alignment = (int)view.TextAlignment;
            var flags = new[] { TextFormatFlags.Top, TextFormatFlags.VerticalCenter, TextFormatFlags.Bottom }[alignment / 3] |
                new[] { TextFormatFlags.Left, TextFormatFlags.HorizontalCenter, TextFormatFlags.Right }[alignment % 3] |
                (view.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(graphics, text, view.Font ?? Font, textBounds, selected ? SystemColors.HighlightText : view.ForeColor, flags);
        }

        /// <summary>
        /// A press closes the open editor; a left press on a cell selects it (with Control, besides the cells selected),
        /// then it goes to the cell's controllers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EndEdit(false);
            Focus();
            var position = PositionAtPoint(e.Location);
            if (!(GetCell(position) is Cell cell))
                return;
            if (e.Button == MouseButtons.Left && !IsHeader(position, cell))
            {
                if ((ModifierKeys & Keys.Control) == 0)
                    Selection.ResetSelection(true);
                Selection.SelectCell(position, true);
            }
            Notify(position, cell, (controller, context) => controller.OnMouseDown(context, e));
        }

        /// <summary>
        /// A click goes to the cell's controllers; then a left click on an editable check box cell toggles it (where its
        /// controllers left its value as it was), on a cell edited by a single click opens its editor, and on a column
        /// header sorts the rows below.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var position = PositionAtPoint(e.Location);
            if (!(GetCell(position) is Cell cell))
                return;
            object before = cell.Value;
            Notify(position, cell, (controller, context) => controller.OnClick(context, e));
            if (e.Button == MouseButtons.Left && cell is Cells.CheckBox checkBox && checkBox.Editor.EnableEdit && Equals(before, cell.Value))
            {
                checkBox.Checked = checkBox.Checked != true;
                OnValueChanged(position, cell);
            }
            else if (e.Button == MouseButtons.Left && (cell.Editor?.EditableMode & EditableMode.SingleClick) != 0)
                StartEdit(position, cell);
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
            if (!(GetCell(position) is Cell cell))
                return;
            Notify(position, cell, (controller, context) => controller.OnDoubleClick(context, e));
            if ((cell.Editor?.EditableMode & EditableMode.DoubleClick) != 0)
                StartEdit(position, cell);
        }

        /// <summary>F2 opens the editor of the active cell where it is edited by F2.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var position = Selection.ActivePosition;
            if (e.KeyCode == Keys.F2 && GetCell(position) is Cell cell && (cell.Editor?.EditableMode & EditableMode.F2Key) != 0)
                StartEdit(position, cell);
        }

        /// <summary>Tells the cell's controllers that its value changed.</summary>
        private void OnValueChanged(Position position, Cell cell) =>
            Notify(position, cell, (controller, context) => controller.OnValueChanged(context, EventArgs.Empty));

        /// <summary>Passes an event on to each of the cell's controllers (as they stand when it comes), in their context.</summary>
        private void Notify(Position position, Cell cell, Action<Cells.Controllers.ControllerBase, CellContext> handle)
        {
            foreach (var controller in cell.Controllers.OfType<Cells.Controllers.ControllerBase>().ToList())
                handle(controller, GetContext(position.Row, position.Column));
        }

        /// <summary>
        /// Opens an editable cell's editor control over the cell, holding the cell's value, and gives it the focus; a
        /// combo box shows its list. Return or leaving the control closes it, keeping the value; Escape drops it; a
        /// choice in the list closes it once the list's own events are done.
        /// </summary>
        private void StartEdit(Position position, Cell cell)
        {
            if (!(cell.Editor is Cells.Editors.EditorControlBase editor) || !editor.EnableEdit || editor.IsEditing)
                return;
            var control = editor.Control;
            if (control is IValueControl valueControl)
                valueControl.Value = cell.Value;
            editor.EditCellContext = new CellContext(this, position, cell);
            editor.IsEditing = true;
            editing = editor;
            var bounds = CellBounds(position, cell, Edges());
            bounds.Offset(AutoScrollPosition);
            control.Bounds = bounds;
            control.Leave += EditorLeave;
            control.KeyDown += EditorKeyDown;
            if (control is ComboBox combo)
                combo.SelectionChangeCommitted += EditorChosen;
            Controls.Add(control);
            control.Focus();
            // The list opens once the click that started the edit is done (its end releases the pointer).
            if (control is DevAgeComboBox list)
                BeginInvoke(new Action(() =>
                {
                    if (editing == editor)
                        list.OpenList();
                }));
        }

        private void EditorLeave(object sender, EventArgs e) => EndEdit(false);

        private void EditorChosen(object sender, EventArgs e) => BeginInvoke(new Action(() => EndEdit(false)));

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                EndEdit(e.KeyCode == Keys.Escape);
                Focus();
            }
        }

        /// <summary>
        /// Closes the open editor; unless cancelled, its control's value goes into its cell, and where that changes the
        /// cell's value, the cell's controllers are told.
        /// </summary>
        internal void EndEdit(bool cancel)
        {
            var editor = editing;
            if (editor == null)
                return;
            editing = null;
            editor.IsEditing = false;
            var control = editor.Control;
            control.Leave -= EditorLeave;
            control.KeyDown -= EditorKeyDown;
            if (control is ComboBox combo)
                combo.SelectionChangeCommitted -= EditorChosen;
            Controls.Remove(control);
            var cell = editor.EditCellContext.Cell as Cell;
            var position = PositionOf(cell);
            if (!cancel && control is IValueControl valueControl && cell != null && ReferenceEquals(GetCell(position), cell) &&
                !Equals(cell.Value, valueControl.Value))
            {
                cell.Value = valueControl.Value;
                OnValueChanged(position, cell);
            }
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
            Invalidate();
        }

        private void Renumber()
        {
            for (var i = 0; i < Rows.Items.Count; i++)
                Rows.Items[i].Index = i;
        }

        /// <summary>Widths follow the longest text of each auto-sized column (7 pixels a character, and a list's button).</summary>
        public void AutoSizeCells()
        {
            foreach (var column in Columns.Items.Where(c => (c.AutoSizeMode & SourceGrid.AutoSizeMode.EnableAutoSize) != 0))
            {
                var widths = cells.Where(e => e.Key.Column == column.Index).Select(e => e.Value as Cell)
                    .Select(c => (c?.DisplayText.Length ?? 0) * 7 + 8 + (c?.Editor is Cells.Editors.ComboBox ? 17 : 0));
                column.Width = Math.Max(20, widths.DefaultIfEmpty(20).Max());
            }
            Invalidate();
        }

        /// <summary>Moves the focus cell from one position to another.</summary>
        public void ChangeMouseDownCell(Position previous, Position next)
        {
            if (!next.IsEmpty())
                Selection.SelectCell(next, true);
        }
    }
}
