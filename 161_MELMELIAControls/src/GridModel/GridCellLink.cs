/*
 * Models a link cell whose text comes from the constructor, is refreshed from the grid's value on
 * change, and is returned by ToString.
 */
using System;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using SourceGrid.Cells;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellLink : GridCellBase
    {
        public string LinkText { get; set; }

        public GridCellLink(string linkText)
        {
            LinkText = linkText;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            base.OnValueChanged(sender, e);
            // Anything other than a SourceGrid link holding a string leaves LinkText empty.
            LinkText = ((sender.Cell as Link) as Cell)?.Value as string ?? "";
        }

        public override string ToString() => LinkText;
    }
}
