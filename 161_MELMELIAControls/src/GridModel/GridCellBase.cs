/*
 * Holds the settings shared by the editable grid cell models: read-only and unselectable flags,
 * spans, minimum width, a tag, null handling, colours, text alignment and what starts editing. It
 * derives from the SourceGrid controller base, so subclasses can react to cell events. Each
 * concrete cell implements Accept to pass itself to a visitor.
 */
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;

namespace MELMELIA.Controls.GridModel
{
    /// <summary>
    /// Defines the basic attributes that all standard Projects.Gui model cells are
    /// constructed from.
    /// </summary>
    public abstract class GridCellBase : ControllerBase, IGridCell
    {
        public bool ReadOnly { get; set; }

        public bool Unselectable { get; set; }

        public int MinimalWidth { get; set; } = 0;

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        public object Tag { get; set; }

        public bool AllowNull { get; set; }

        /// <summary>
        /// By default, F2, any typed key or a single click starts editing, and subclasses may clear
        /// the flags they don't want.
        /// </summary>
        public EditableMode EditableMode { get; set; } = EditableMode.F2Key | EditableMode.AnyKey | EditableMode.SingleClick;

        public Color ForeColor { get; set; } = SystemColors.WindowText;

        public Color BackColor { get; set; } = SystemColors.Window;

        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; } = DevAge.Drawing.ContentAlignment.MiddleLeft;

        public abstract void Accept(IGridVisitor visitor);
    }
}
