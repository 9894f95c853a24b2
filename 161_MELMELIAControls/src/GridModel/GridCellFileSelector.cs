/*
 * Models a grid cell that holds a file name, with a minimum width of 50, and writes the grid
 * cell's value back into FileName on change.
 */
using System;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using SourceGrid.Cells;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellFileSelector : GridCellBase
    {
        public string FileName { get; set; }

        public GridCellFileSelector()
        {
            MinimalWidth = 50;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            base.OnValueChanged(sender, e);
            // A missing cell or a value that is not a string becomes an empty name rather than
            // null.
            FileName = (sender.Cell as SourceGrid.Cells.Cell)?.Value as string ?? "";
        }
    }
}
