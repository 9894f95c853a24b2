/*
 * Models a text cell with multiline, word-wrap and bold options that default to off. Each value
 * change copies the grid cell's string back into Text, and ToString returns that text.
 */
using System;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using SourceGrid.Cells;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellTextBox : GridCellBase
    {
        public string Text { get; set; }
        public bool MultiLine { get; set; }

        public bool WordWrap { get; set; }

        public bool Bold { get; set; }

        public GridCellTextBox()
        {
            MinimalWidth = 50;
            MultiLine = false;
            WordWrap = false;
            Bold = false;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            base.OnValueChanged(sender, e);
            // A missing cell or a value that is not a string becomes an empty string, so Text is
            // not null after an edit.
            Text = (sender.Cell as SourceGrid.Cells.Cell)?.Value as string ?? "";
        }

        public override string ToString() => Text;
    }
}
