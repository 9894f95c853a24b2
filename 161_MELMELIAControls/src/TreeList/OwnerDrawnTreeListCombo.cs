using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Controls.Lists;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>
    /// A sortable tree list that draws its rows itself, so that derived lists can paint over a
    /// cell (e.g. highlight part of its text) after the base has drawn it.
    /// </summary>
    public class OwnerDrawnTreeListCombo : TreeListComboSortable
    {
        /// <summary>Whether the columns share out the width the list gains; its lists keep their own widths (false).</summary>
        public bool AutoGrowAllColumns { get; set; } = true;

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        /// <summary>Draws the cell's background, its icon (first column) and its text.</summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawBackground();
            Rectangle bounds = GetSubItemBounds(e, e.Item as MELMELIAListViewItem, out _);
            if (e.ColumnIndex == 0 && SmallImageList != null && e.Item.ImageIndex >= 0 && e.Item.ImageIndex < SmallImageList.Images.Count)
            {
                Rectangle icon = e.Item.GetBounds(ItemBoundsPortion.Icon);
                e.Graphics.DrawImage(SmallImageList.Images[e.Item.ImageIndex], icon.Location);
            }

            Color colour = e.Item.Selected ? SystemColors.HighlightText : e.Item.ForeColor;
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font ?? e.Item.Font, bounds, colour, flags);
            base.OnDrawSubItem(e);
        }

        /// <summary>The part of the cell its text is drawn in: after the indent and icon in the first column.</summary>
        protected Rectangle GetSubItemBounds(DrawListViewSubItemEventArgs e, MELMELIAListViewItem item, out int firstColumnWidth)
        {
            firstColumnWidth = Columns.Count > 0 ? Columns[0].Width : e.Bounds.Width;
            if (e.ColumnIndex != 0 || item == null)
            {
                return e.Bounds;
            }

            Rectangle label = item.GetBounds(ItemBoundsPortion.Label);
            int right = Math.Min(e.Bounds.Left + firstColumnWidth, e.Bounds.Right);
            return new Rectangle(label.Left, e.Bounds.Top, Math.Max(0, right - label.Left), e.Bounds.Height);
        }
    }
}
