/*
 * Canvas that outlines a selected board section. The geometry is drawn with a 4-unit selection pen
 * over the selection background, and the canvas is sized to the geometry's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class SelectionOverlayRender : Canvas
    {
        /// <summary>
        /// Only the Geometry of the settings is used, so Left and Top play no part here.
        /// </summary>
        public SelectionOverlayRender(OverlayConfig settings)
            : this(settings.Geometry)
        {
        }

        public SelectionOverlayRender(PathGeometry geometry)
        {
            Geometry = geometry;
            Width = geometry.Bounds.Width;
            Height = geometry.Bounds.Height;

            SnapsToDevicePixels = true;
        }

        protected PathGeometry Geometry { get; }
        protected override void OnRender(DrawingContext dc)
        {
            var contourPen = new Pen(BoardRenderBrushService.SelectionBrush, 4.0);
            dc.DrawGeometry(BoardRenderBrushService.SelectionBackgroundBrush, contourPen, Geometry);

               
            base.OnRender(dc);
        }
    }
}
