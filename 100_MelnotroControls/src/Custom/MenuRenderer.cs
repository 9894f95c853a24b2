/*
 * ToolStrip renderer that draws a flat panel with a border, inset separator lines and a highlight
 * behind the selected item, and takes its text colors from Style.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
	public class MenuRenderer : ToolStripRenderer
	{
		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
		    var clip = e.AffectedBounds;

		    e.Graphics.FillRectangle(Style.PanelBackgroundBrush, clip);
            // Width and height are reduced by 1 because DrawRectangle covers width+1 pixels, and
            // this keeps the right and bottom edges inside the strip.
            e.Graphics.DrawRectangle(Style.DefaultBorderPen, new Rectangle(0, 0,
		        e.ToolStrip.Bounds.Width - 1, e.ToolStrip.Bounds.Height - 1));
		}

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            if (e.Vertical) return;

            var bounds = e.Item.Bounds;
            var middle = bounds.Height / 2f;

            // The line runs from x=34 to the item's width at half height; a 7-pixel-tall item
            // gives 3.5, which is truncated to y=3.
            e.Graphics.DrawLine(Style.DefaultBorderPen, new Point(34, (int)middle), new Point(bounds.Width, (int)middle));
        }

		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			if (!e.Item.Selected) return;

			// The fill is inset by 1 pixel on each side, so a 120x22 item fills (1, 1, 118, 20).
			e.Graphics.FillRectangle(Style.MenuHighlightBrush,
				new Rectangle(1, 1, e.Item.Bounds.Width - 2,	e.Item.Height - 2));
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			// The color is set before the base call so the base draws the text with it.
			e.TextColor = e.Item.Selected ? Style.HighlightTextColor : Style.DefaultTextColor;
			base.OnRenderItemText(e);
		}
	}
}
