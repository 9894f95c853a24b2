/*
 * Holds the text, minimum width, spans, alignment and tag shared by header cells. Unlike the
 * editable cell base, it has no controller, colours or edit settings.
 */
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;

namespace MELMELIA.Controls.GridModel
{
    public abstract class GridHeaderBase : IGridCell
    {
        public string Text { get; set; }

        public int MinimalWidth { get; set; } = 0;

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; } = DevAge.Drawing.ContentAlignment.MiddleLeft;

        public object Tag { get; set; }

        public abstract void Accept(IGridVisitor visitor);
    }
}
