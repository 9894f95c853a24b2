/*
 * Draws a rectangle, optionally with rounded corners, centered on a point that is converted
 * through the world transform at construction. Sizes and radii are stored as half extents. In
 * fixed-size mode they are kept untransformed and divided by the current zoom on every Draw;
 * otherwise they are scaled once by the transform's zoom. The fill and the outline are both drawn
 * from the same stored extents, and DoDraw picks a plain rectangle when both radii are zero.
 */
using System;
using System.Windows.Media;
using Melnotro.GeometryMaker.GeometryItem;

using Point = System.Windows.Point;

namespace Melnotro.GeometryMaker.GeometryItem
{
    /// <summary>
    ///     15.09.2016
    ///     Класс графичкского объекта - прямоугольник с закругленными краями
    /// </summary>
    public class RoundedRectangleGeometryItem : GeometryItemBase
    {
        #region Constructors

        public RoundedRectangleGeometryItem(PenInfo pen, BrushInfo brush, double xc, double yc, double width,
            double height, double radiusX, double radiusY, bool fixedSize, IDrawTransform worldTransform)
        {
            this.pen = pen?.Transform(worldTransform);
            this.brush = brush?.Transform(worldTransform);
            var rx = xc;
            var ry = yc;
            worldTransform.ApplyCoordXY(ref rx, ref ry);
            this.xc = (float) rx;
            this.yc = (float) ry;
            // Negative sizes and radii are taken by absolute value, and each radius is clamped to
            // its half size: width 10 with radiusX 8 gives halfWidth 5 and a radius of 5, so the
            // radius never exceeds half the side.
            var hw = Math.Abs(width) / 2;
            var hh = Math.Abs(height) / 2;
            var rxr = Math.Min(hw, Math.Abs(radiusX));
            var ryr = Math.Min(hh, Math.Abs(radiusY));
            this.fixedSize = fixedSize;
            // Fixed-size extents skip ApplyZoom; only the center moves with the world transform.
            if (fixedSize)
            {
                halfWidth = (float) hw;
                halfHeight = (float) hh;
                this.radiusX = (float) rxr;
                this.radiusY = (float) ryr;
            }
            else
            {
                halfWidth = (float) worldTransform.ApplyZoom(hw);
                halfHeight = (float) worldTransform.ApplyZoom(hh);
                this.radiusX = (float) worldTransform.ApplyZoom(rxr);
                this.radiusY = (float) worldTransform.ApplyZoom(ryr);
            }
        }

        #endregion

        #region Fields

        private readonly PenInfo pen;
        private readonly BrushInfo brush;
        private float xc;
        private float yc;
        private float halfWidth;
        private float halfHeight;
        private float radiusX;
        private float radiusY;
        private readonly bool fixedSize;

        #endregion

        #region Methods

        private void DoDraw(I2DGraphics graphics, float x1, float y1, float x2, float y2, float rx, float ry)
        {
            // Only an exact zero pair falls back to DrawRectangle; the fill path always uses
            // FillRoundedRectangle.
            if (rx == 0 && ry == 0)
                graphics.DrawRectangle(pen, x1, y1, x2, y2);
            else
                graphics.DrawRoundedRectangle(pen, x1, y1, x2, y2, rx, ry);
        }

        #endregion

        #region Overrides

        // ReSharper disable once UnusedParameter.Local
        public override void Draw(I2DGraphics graphics, SharpDX.Mathematics.Interop.RawRectangleF drawRect, float zoom)
        {
            if (fixedSize)
            {
                // Dividing by zoom makes the drawn extent shrink as zoom grows: halfWidth 5 gives
                // 2.5 at zoom 2 and 10 at zoom 0.5.
                var hw = halfWidth/zoom;
                var hh = halfHeight/zoom;
                var rx = radiusX/zoom;
                var ry = radiusY/zoom;
                if (brush != null)
                    graphics.FillRoundedRectangle(brush, xc -hw , yc -  hh, xc + hw, yc + hh, 
                    rx, ry);
                if (pen != null)
                {
                    pen.UpdateZoom(zoom);
                    DoDraw(graphics, xc - hw, yc - hh, xc + hw, yc + hh, rx, ry);
                }
            }
            else
            {
                if (brush != null)
                    graphics.FillRoundedRectangle(brush, xc - halfWidth, yc - halfHeight, xc + halfWidth,
                        yc + halfHeight, radiusX, radiusY);
                if (pen != null)
                {
                    pen.UpdateZoom(zoom);
                    DoDraw(graphics, xc - halfWidth, yc - halfHeight, xc + halfWidth, yc + halfHeight, radiusX, radiusY);
                }
            }
        }

        public override void Dispose()
        {
            // Unlike the polygon item's Dispose, this disposes the pen and brush themselves
            // instead of only clearing caches.
            pen?.Dispose();
            brush?.Dispose();
        }

        public override void MakeTransparent(byte alpha)
        {
            if (pen != null) pen.MakeTransparent(alpha);
            if (brush != null) brush.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            brush?.ClearCache();
            pen?.ClearCache();
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // The bounds are the center plus and minus the stored half sizes as they are, with no
            // division by zoom.
            x1 = xc - halfWidth;
            x2 = xc + halfWidth;
            y1 = yc - halfHeight;
            y2 = yc + halfHeight;
        }

        #endregion
    }
}
