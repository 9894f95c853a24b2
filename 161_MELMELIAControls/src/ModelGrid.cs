using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.SGrid.Cells.Editors;
using MELMELIA.Controls.SGrid.Controllers;
using SourceGrid;
using SourceGrid.Cells;

namespace MELMELIA.Controls
{
    /// <summary>
    /// A SourceGrid grid filled from a <see cref="ModelGridModel"/>: one grid cell per model cell,
    /// each model cell (a cell controller) kept up to date with the edits made in the grid.
    /// </summary>
    public class ModelGrid : Grid
    {
        public ModelGridModel Model { get; private set; }

        public void SetModel(ModelGridModel model)
        {
            Model = model;
            RowsCount = 0;
            ColumnsCount = model.Columns.Count;
            RowsCount = model.Rows.Count;
            // The header rows stay in place when the rows are sorted.
            FixedRows = model.Rows.TakeWhile(row => row.Cells.Any(cell => cell is GridCellColumnHeader)).Count();

            for (int c = 0; c < model.Columns.Count; c++)
            {
                Columns[c].AutoSizeMode = model.Columns[c].AutoSizeMode;
            }

            for (int r = 0; r < model.Rows.Count; r++)
            {
                var row = model.Rows[r];
                Rows[r].AutoSizeMode = row.AutoSizeMode;
                for (int c = 0; c < row.Cells.Count; c++)
                {
                    UpdateCell(r, c, row.Cells[c]);
                }
            }

            AutoSizeCells();
        }

        /// <summary>Fills the grid from rows of cells, the first row usually the column headers.</summary>
        public void SetModel(IEnumerable<IEnumerable<IGridCell>> rows) => SetModel(new ModelGridModel(rows));

        /// <summary>Replaces the cells of one row from startColumn on; a null cell leaves its place empty.</summary>
        public void UpdateRowModel(IEnumerable<IGridCell> cells, int row, int startColumn)
        {
            int column = startColumn;
            foreach (var cell in cells)
            {
                UpdateCell(row, column++, cell);
            }
        }

        /// <summary>Calls the handler when the user picks another entry in the combo box cell at the position.</summary>
        public void SetNewComboBoxValueChangedController(int row, int column, Action<CellContext> onValueChanged)
        {
            var controller = new ComboBoxValueChangedController(GetContext(row, column));
            controller.OnComboBoxValueChanged += context => onValueChanged(context);
            this[row, column].AddController(controller);
        }

        /// <summary>Calls the handler when the value of the cell at the position changes.</summary>
        public void SetNewValueChangedController(int row, int column, Action<CellContext> onValueChanged)
        {
            var controller = new ValueChangedController();
            controller.ValueChanged += context => onValueChanged(context);
            this[row, column].AddController(controller);
        }

        /// <summary>The value shown in the cell at the position, or default(T) when it is not a T.</summary>
        public T GetValueInCell<T>(int row, int column) => this[row, column]?.Value is T value ? value : default(T);

        /// <summary>Rebuilds the grid cells of one row from its model row.</summary>
        public void UpdateRowModel(int row, ModelGridRow rowModel)
        {
            for (int c = 0; c < rowModel.Cells.Count; c++)
            {
                UpdateCell(row, c, rowModel.Cells[c]);
            }
        }

        public int[] GetSelectedRowIndexes() => Selection.GetSelectionRows();

        /// <summary>The tag of the cell at the position, or default(T) when there is none of that type.</summary>
        public T GetCellTag<T>(int row, int column) => this[row, column]?.Tag is T tag ? tag : default(T);

        /// <summary>The value behind the entry chosen in the combo box cell at the position.</summary>
        public T GetTypedControlItemTag<T>(int row, int column) =>
            (this[row, column] as Cell)?.Value is TypedControlItem<T> item ? item.Value : default(T);

        private void UpdateCell(int row, int column, IGridCell modelCell)
        {
            if (modelCell == null)
            {
                this[row, column] = null;
                return;
            }
            var builder = new CellBuilder();
            modelCell.Accept(builder);
            Cell cell = builder.Cell;
            cell.Tag = modelCell.Tag;
            cell.RowSpan = modelCell.RowSpan;
            cell.ColumnSpan = modelCell.ColumnSpan;
            if (modelCell is SourceGrid.Cells.Controllers.IController controller)
            {
                cell.AddController(controller);
            }
            this[row, column] = cell;
            Columns[column].Width = Math.Max(Columns[column].Width, modelCell.MinimalWidth);
        }

        /// <summary>Makes the SourceGrid cell that shows one model cell.</summary>
        private class CellBuilder : IGridVisitor
        {
            public Cell Cell { get; private set; }

            public void Visit(GridCellButton cell) => Cell = Styled(new Cell(cell.Text), cell);

            public void Visit(GridCellCheckBox cell) => Cell = Styled(new SourceGrid.Cells.CheckBox(cell.Text, cell.Checked), cell);

            public void Visit<T>(GridCellComboBox<T> cell)
            {
                var entries = cell.Entries.ToList();
                if (cell.SortItems)
                {
                    entries = entries.OrderBy(e => e?.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
                }
                var editor = new SourceGrid.Cells.Editors.ComboBox(typeof(T), entries, !cell.AllowCustomValues);
                editor.Control.DropDownStyle = cell.DropDownStyle;
                editor.Control.AutoCompleteMode = cell.AutoCompleteMode;
                editor.Control.AutoCompleteSource = cell.AutoCompleteSource;
                object current = entries.Count > cell.SelectedIndex && cell.SelectedIndex >= 0 ? (object)cell.Current : null;
                // The list shows the model's entry from the start: the screens read the chosen entry from the editor.
                editor.Control.Value = current;
                editor.Control.SelectedIndexChanged += cell.SelectedIndexChanged;
                editor.Control.KeyPress += cell.KeyPress;
                Cell = Styled(new Cell(current) { Editor = editor }, cell);
                cell.Cell = Cell;
            }

            public void Visit(GridCellFileSelector cell) => Cell = Styled(new Cell(cell.FileName) { Editor = new EditorFileDialog() }, cell);

            public void Visit(GridCellIntegerTextBox cell) =>
                Cell = Styled(new Cell(cell.Value) { Editor = new EditorIntegerTextBox(cell.Minimum, cell.Maximum) }, cell);

            public void Visit(GridCellLink cell) => Cell = Styled(new Link(cell.LinkText), cell);

            public void Visit(GridCellTextBox cell)
            {
                Cell = Styled(new Cell(cell.Text, typeof(string)), cell);
                var view = (SourceGrid.Cells.Views.Cell)Cell.View;
                view.WordWrap = cell.WordWrap || cell.MultiLine;
                if (cell.Bold)
                {
                    view.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                }
            }

            public void Visit(GridCellColumnHeader cell) => Cell = Header(new SourceGrid.Cells.ColumnHeader(cell.Text), cell);

            public void Visit(GridCellRowHeader cell) => Cell = Header(new RowHeader(cell.Text), cell);

            private static Cell Styled(Cell cell, GridCellBase model)
            {
                cell.View = new SourceGrid.Cells.Views.Cell
                {
                    ForeColor = model.ForeColor,
                    BackColor = model.BackColor,
                    TextAlignment = model.TextAlignment,
                };
                if (cell.Editor != null)
                {
                    cell.Editor.EditableMode = model.EditableMode;
                    cell.Editor.EnableEdit = !model.ReadOnly;
                    cell.Editor.AllowNull = model.AllowNull;
                }
                return cell;
            }

            private static Cell Header(Cell cell, GridHeaderBase model)
            {
                cell.View = new SourceGrid.Cells.Views.Cell { TextAlignment = model.TextAlignment };
                return cell;
            }
        }
    }

    /// <summary>A panel holding one <see cref="ModelGrid"/>, filling it.</summary>
    public class ModelGridPanel : UserControl
    {
        public ModelGridPanel()
        {
            Grid = new ModelGrid { Dock = DockStyle.Fill };
            Controls.Add(Grid);
        }

        public ModelGrid Grid { get; }

        /// <summary>Sizes the cells to their content and lets the panel scroll over the whole grid.</summary>
        public void SetGridSizeToFitCells()
        {
            Grid.AutoSizeCells();
            AutoScrollMinSize = new Size(Grid.Columns.Where(c => c.Visible).Sum(c => c.Width), Grid.Rows.Where(r => r.Visible).Sum(r => r.Height));
        }
    }
}
