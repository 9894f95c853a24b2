/*
 * Models a grid button cell that holds a caption and passes itself to the visitor's button
 * overload.
 */
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellButton : GridCellBase
    {
        public string Text { get; set; }

        public GridCellButton()
        {
            Text = string.Empty;
            // Buttons centre their caption instead of using the inherited middle-left alignment.
            TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);
    }
}
