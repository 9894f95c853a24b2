/*
 * Holds a polyline as float points already mapped through the world transform. One constructor
 * takes a single segment by its two endpoints; the other takes an array of points, each passed
 * through ApplyCoordXY and narrowed to float. Draw updates the pen for the current zoom and hands
 * the points to DrawLines with a by-reference cache slot. ClearCache frees that slot and the pen's
 * caches but keeps the pen, while Dispose also disposes the pen. Bounds come from
 * GeometryUtils.CalcPointsBounds over the stored points.
 */
using SharpDX.Mathematics.Interop;
using System.Windows;

namespace Melnotro.GeometryMaker.GeometryItem
{
    public class LinesGeometryItem : GeometryItemBase
    {
        PenInfo pen;
        RawVector2[] points;
        System.IDisposable cacheItem;
        public LinesGeometryItem(PenInfo pen, double x1, double y1, double x2, double y2, IDrawTransform worldTransform)
        {
            double startX = x1;
            double startY = y1;
            worldTransform.ApplyCoordXY(ref startX, ref startY);
            double endX = x2;
            double endY = y2;
            worldTransform.ApplyCoordXY(ref endX, ref endY);
            points = new RawVector2[2]
            {
                new RawVector2((float)startX, (float)startY),
                new RawVector2((float)endX, (float)endY)
            };
            this.pen = pen.Transform(worldTransform);
        }

        public LinesGeometryItem(PenInfo pen, System.Windows.Point[] points, IDrawTransform worldTransform)
        {
            this.pen = pen.Transform(worldTransform);
            // The output keeps the input's length and order; an empty array yields an item with no
            // points.
            this.points = new RawVector2[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                double x = points[i].X;
                double y = points[i].Y;
                worldTransform.ApplyCoordXY(ref x, ref y);
                this.points[i] = new RawVector2((float)x, (float)y);
            }
        }

        #region IGeometryItem
        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            pen.UpdateZoom(zoom);
            graphics.DrawLines(pen, points, ref cacheItem);
        }

        public override void Dispose()
        {
            cacheItem?.Dispose();
            cacheItem = null;
            // The pen is nulled here, so the item can't be drawn or made transparent after
            // Dispose.
            pen?.Dispose();
            pen = null;
        }

        public override void MakeTransparent(byte alpha)
        {
            pen.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            cacheItem?.Dispose();
            cacheItem = null;
            pen?.ClearCache();
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            var bounds = GeometryUtils.CalcPointsBounds(points);
            x1 = bounds.Left;
            x2 = bounds.Right;
            y1 = bounds.Top;
            y2 = bounds.Bottom;
        }
        #endregion
    }
}
