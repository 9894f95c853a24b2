/*
 * Holds one elliptical arc whose pen, position, size and angles are mapped through the world
 * transform once, in the constructor, so every later draw and bounds query works on the stored
 * transformed values. Draw brings the pen up to the current zoom and passes the stored position to
 * DrawArc as the center. It hands over cacheItem by reference so the graphics backend can keep a
 * resource between frames, and ClearCache and Dispose release that resource.
 */
using System;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker.GeometryItem
{
    public class ArcGeometryItem : GeometryItemBase
    {
        PenInfo pen;
        IDisposable cacheItem;
        float x;
        float y;
        float width;
        float height;
        float startAngle;
        float endAngle;

        public ArcGeometryItem(PenInfo pen, double x, double y, double width, double height, double startAngle, double endAngle, IDrawTransform worldTransform)
        {
            this.pen = pen.Transform(worldTransform);
            double nx = x;
            double ny = y;
            worldTransform.ApplyCoordXY(ref nx, ref ny);
            this.x = (float)nx;
            this.y = (float)ny;
            double nwidth = width;
            // Width and height are lengths, so they are only scaled by ApplyZoom and are not
            // shifted the way the center point is.
            nwidth = worldTransform.ApplyZoom(nwidth);
            this.width = (float)nwidth;
            double nheight = height;
            nheight = worldTransform.ApplyZoom(nheight);
            this.height = (float)nheight;
            double angle1 = startAngle;
            double angle2 = endAngle;
            // Both angles go through ApplyArcRotation in one call, so the transform adjusts the
            // start and end as a pair.
            worldTransform.ApplyArcRotation(ref angle1, ref angle2);
            this.startAngle = (float)angle1;
            this.endAngle = (float)angle2;
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            pen.UpdateZoom(zoom);
            graphics.DrawArc(pen, x, y, width, height, startAngle, endAngle, ref cacheItem);
        }

        public override void ClearCache()
        {
            pen?.ClearCache();
            cacheItem?.Dispose();
            cacheItem = null;
        }

        public override void Dispose()
        {
            ClearCache();
        }

        public override void MakeTransparent(byte alpha)
        {
            pen?.MakeTransparent(alpha);
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            var bounds = GeometryUtils.CalcArcBounds(x, y, width, height, startAngle, endAngle);
            x1 = bounds.Left;
            x2 = bounds.Right;
            y1 = bounds.Top;
            y2 = bounds.Bottom;
        }
    }
}
