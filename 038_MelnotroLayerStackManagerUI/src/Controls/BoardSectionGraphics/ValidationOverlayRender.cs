/*
 * Canvas that marks a board section as failing validation. The geometry is filled with the
 * validation background and outlined with a 2-unit pen in the critical validation brush; no
 * severity flag is used. The canvas size comes from the geometry's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class ValidationOverlayRender : Canvas
    {
        /// <summary>
        /// As with the selection overlay, only Geometry is taken from the settings.
        /// </summary>
        public ValidationOverlayRender(OverlayConfig settings)
            : this(settings.Geometry)
        {
        }

        public ValidationOverlayRender(PathGeometry geometry)
        {
            Geometry = geometry;
            Width = geometry.Bounds.Width;
            Height = geometry.Bounds.Height;

            SnapsToDevicePixels = true;
        }
        protected PathGeometry Geometry { get; }
        protected override void OnRender(DrawingContext dc)
        {
            var contourPen = new Pen(BoardRenderBrushService.CriticalValidationBrush, 2.0);
            dc.DrawGeometry(BoardRenderBrushService.ValidationBackgroundBrush, contourPen, Geometry);
               
            base.OnRender(dc);
        }
    }
 
}
