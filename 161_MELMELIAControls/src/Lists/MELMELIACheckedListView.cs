/*
 * Shows checkbox items that can be marked disabled, where the disabled state is simply the item's
 * fore colour. OnDrawItem paints marked items with a greyed checkbox and their own text and leaves
 * other items to default drawing. OnItemCheck stops marked items from becoming checked.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MELMELIA.Controls.Lists
{
    public class MELMELIACheckedListView : MELMELIAListView
    {
        private const int CheckboxWidth = 15;

        /// <summary>
        /// Any item whose ForeColor equals this colour counts as disabled, both when drawing and
        /// when checking.
        /// </summary>
        private Color m_disabledColour => Color.Red;

        public MELMELIACheckedListView()
        {
            OwnerDraw = true;
            CheckBoxes = true;
            BorderStyle = BorderStyle.None;

            ImageList imageList = new ImageList
            {
                ImageSize = new Size(1, 20)
            };

            SmallImageList = imageList;
        }

        public void SetItemAsDisabled(ListViewItem item, bool disabled = true)
        {
            item.ForeColor = disabled ? m_disabledColour : DefaultForeColor;
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (e.Item.ForeColor != m_disabledColour)
            {
                e.DrawDefault = true;
                return;
            }
            
            Rectangle textBounds = new Rectangle(e.Item.Position, new Size(e.Item.Bounds.Width + CheckboxWidth, e.Item.Bounds.Height));
            // Places the box just left of the item text and centres it vertically. For a 20-pixel
            // row, the box top sits (20 - 15) / 2 = 2 pixels below the item position.
            Point boxPos = new Point(e.Item.Position.X - CheckboxWidth - 1, e.Item.Position.Y + (e.Bounds.Height - CheckboxWidth) / 2);

            // Draw checkbox
            CheckBoxRenderer.DrawCheckBox(e.Graphics, boxPos, e.Item.Checked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled);

            // Draw text
            TextRenderer.DrawText(
                e.Graphics,
                e.Item.Text,
                e.Item.Font,
                textBounds,
                e.Item.ForeColor,
                TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            // Only a change to Checked is blocked, so a disabled item that is already checked can
            // still be unchecked.
            if (Items[e.Index].ForeColor == m_disabledColour && e.NewValue == CheckState.Checked)
            {
                e.NewValue = CheckState.Unchecked;
            }
            base.OnItemCheck(e);
        }
    }
}
