/*
 * Draws a plain framed block of fixed size behind a group of info cells: the constructor's size
 * sets Width and Height, and OnRender fills that area and outlines it with a one-unit pen.
 */
using System.Windows;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class InfoCellGroupRender : System.Windows.Controls.Canvas
    {
        public InfoCellGroupRender(Size size)
        {
            GroupSize = size;
            // Snapping keeps the one-unit border sharp on the pixel grid.
            base.SnapsToDevicePixels = true;
        }
        private Size groupSize;
        private Size GroupSize
        {
            get { return groupSize; }
            set
            {
                groupSize = value;
                Width = value.Width;
                Height = value.Height;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            var pen = new Pen(BoardRenderBrushService.InfoCellGroup.ColumnBorderBrush, 1);
            dc.DrawRectangle(BoardRenderBrushService.InfoCellGroup.ColumnBackground, pen, new Rect(new Size(Width, Height)));
            base.OnRender(dc);
        }
    }
}
