/*
 * Paints a tool strip through renderer events: the strip gets a vertical gradient, and each button
 * gets a gradient picked by its state plus a dark border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELMELIA.Controls.ToolStrips
{
    public class ScreenExplorerToolStrip : ClickThruToolStrip
    {
        private OfficeProfessionalRenderer m_renderer;

        public ScreenExplorerToolStrip()
        {
            m_renderer = new OfficeProfessionalRenderer();
            m_renderer.RoundedEdges = false;
            m_renderer.RenderToolStripBackground += OnRenderToolStripBackground;
            m_renderer.RenderButtonBackground += OnRenderButtonBackground;
            // The overflow button shares the button handler; it is not a ToolStripButton, so it
            // receives only the border.
            m_renderer.RenderOverflowButtonBackground += OnRenderButtonBackground;
            Renderer = m_renderer;
            this.Invalidate();
        }

        private void OnRenderToolStripBackground(Object sender, ToolStripRenderEventArgs e)
        {
            if (m_renderer != null)
            {
                Color startColor = m_renderer.ColorTable.ToolStripGradientMiddle;
                Color endColor = m_renderer.ColorTable.ToolStripGradientEnd;
                Rectangle bounds = new Rectangle(Point.Empty, e.ToolStrip.Size);
                // A gradient brush cannot be built over an empty rectangle, so a strip with zero
                // width or height is left unpainted here.
                if (bounds.Width > 0 && bounds.Height > 0)
                {
                    using (Brush brush = new LinearGradientBrush(bounds, startColor, endColor, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brush, bounds);
                    }
                }
            }
        }

        private void OnRenderButtonBackground(Object sender, ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
            // Image-margin colours are the idle fill; pressed or checked takes precedence over
            // selected when both apply.
            Color gradientBegin = m_renderer.ColorTable.ImageMarginGradientBegin;
            Color gradientEnd = m_renderer.ColorTable.ImageMarginGradientEnd;

            ToolStripButton button = e.Item as ToolStripButton;
            // Only ToolStripButton items get a gradient fill; any other item routed here gets only
            // the border below.
            if (button != null)
            {
                if (button.Pressed || button.Checked)
                {
                    gradientBegin = m_renderer.ColorTable.ButtonPressedGradientBegin;
                    gradientEnd = m_renderer.ColorTable.ButtonPressedGradientEnd;
                }
                else if (button.Selected)
                {
                    gradientBegin = m_renderer.ColorTable.ButtonSelectedGradientBegin;
                    gradientEnd = m_renderer.ColorTable.ButtonSelectedGradientEnd;
                }

                using (Brush brush = new LinearGradientBrush(bounds, gradientBegin, gradientEnd, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            // Draw border
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, bounds);
        }
    }
}
