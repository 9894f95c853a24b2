/*
 * Draws a material-mismatch marker over a board section. It can draw the section outline filled
 * with the selection background, and it can draw warning icons along the top edge. Critical
 * mismatches use the critical brush and one icon at the left. Non-critical ones use the
 * non-critical brushes and add a second icon shifted right by the canvas width. The canvas takes
 * its size from the geometry's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class MaterialMismatchOverlayRender : Canvas
    {
        public MaterialMismatchOverlayRender(OverlayConfig settings, bool isCritical, bool showIcons, bool showBorder)
            : this(settings.Geometry, isCritical, showIcons, showBorder)
        {
        }

        public MaterialMismatchOverlayRender(PathGeometry geometry, bool isCritical, bool showIcons, bool showBorder)
        {
            // Rect.Empty reports negative-infinite width and height, which Width and Height do not
            // accept, so an empty geometry gives a 0 by 0 canvas.
            Width = geometry.Bounds.IsEmpty ? 0 : geometry.Bounds.Width;
            Height = geometry.Bounds.IsEmpty ? 0 : geometry.Bounds.Height;
            Geometry = geometry;
            IsCritical = isCritical;
            ShowBorder = showBorder;
            ShowIcons = showIcons;

            SnapsToDevicePixels = true;
        }

        private bool IsCritical { get; }
        private bool ShowIcons { get; }
        private bool ShowBorder { get; }
        protected PathGeometry Geometry { get; }


        protected override void OnRender(DrawingContext dc)
        {
            // Only the brushes and the number of icons differ between the two branches. The
            // outline pen width, the fill brush and the icon shapes are the same.
            if (IsCritical)
            {
                var contourPen = new Pen(BoardRenderBrushService.CriticalValidationBrush, 2.0);
                if (ShowBorder)
                    dc.DrawGeometry(BoardRenderBrushService.SelectionBackgroundBrush, contourPen, Geometry);

                if (ShowIcons)
                {
                    // Each icon is three rectangles placed relative to topLeft: a 14 by 14 square
                    // spanning x-7 to x+7 and y -3 to 11, a 1.75-wide bar from y -1 to 6.125, and
                    // a 1.75 by 1.75 dot from y 7 to 8.75. With topLeft at 40, the square spans x
                    // 33 to 47, and the bar and dot start at x 39.
                    double topLeft = GetTopLeftPoint();
                    dc.DrawRectangle(BoardRenderBrushService.CriticalValidationBrush, new Pen(BoardRenderBrushService.CriticalValidationBrush, 0.0), new Rect(new Point(-7 + topLeft, -3), new Size(14, 14)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(-1 + topLeft, -1), new Size(1.75, 7.125)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(-1 + topLeft, 7), new Size(1.75, 1.75)));
                }
            }
            else
            {
                var contourPen = new Pen(BoardRenderBrushService.NonCriticalValidationСontourBrush, 2.0);
                if (ShowBorder)
                    dc.DrawGeometry(BoardRenderBrushService.SelectionBackgroundBrush, contourPen, Geometry);

                if (ShowIcons)
                {
                    double topLeft = GetTopLeftPoint();
                    dc.DrawRectangle(BoardRenderBrushService.NonCriticalValidationBrush, new Pen(BoardRenderBrushService.NonCriticalValidationBrush, 0.0), new Rect(new Point(-7 + topLeft, -3), new Size(14, 14)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(-1 + topLeft, -1), new Size(1.75, 7.125)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(-1 + topLeft, 7), new Size(1.75, 1.75)));

                    // The second icon is offset by Width, which the constructor set to the
                    // geometry's bounds width.
                    dc.DrawRectangle(BoardRenderBrushService.NonCriticalValidationBrush, new Pen(BoardRenderBrushService.NonCriticalValidationBrush, 0.0), new Rect(new Point(Width + topLeft - 7, -3), new Size(14, 14)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(Width + topLeft - 1, -1), new Size(1.75, 7.125)));
                    dc.DrawRectangle(BoardRenderBrushService.ValidationIconBrush, new Pen(BoardRenderBrushService.ValidationIconBrush, 0.0), new Rect(new Point(Width + topLeft - 1, 7), new Size(1.75, 1.75)));
                }

            }
            base.OnRender(dc);
        }

        /// <summary>
        /// Returns the X of the first point of the first PolyLineSegment that has points, in figure
        /// order. Figure StartPoints and other segment types are not considered. When no polyline
        /// has points, the left edge of the bounds is used.
        /// </summary>
        private double GetTopLeftPoint()
        {
            foreach (var pathFigure in Geometry.Figures)
                foreach (var pathSegment in pathFigure.Segments)
                {
                    if (pathSegment is PolyLineSegment polyLineSegment && polyLineSegment.Points.Count > 0)
                    {
                        return polyLineSegment.Points[0].X;
                    }
                }

            return Geometry.Bounds.Left;
        }
    }
}
