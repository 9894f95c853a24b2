/*
 * Draws a rectangular grid of lines clipped to a visible area. The constructor maps the
 * rectangles, spacing and two pens through the world transform once. Each Draw call rescales the
 * pens for the current zoom, intersects the stored clip with the visible area and calls
 * DrawLineGrid. DrawLineGrid picks a pen from the on-screen spacing and draws the vertical lines
 * first, then the horizontal ones.
 */
using System;
using System.Windows;

using Melnotro.GeometryMaker;
using Melnotro.GeometryMaker.GeometryItem;

using SharpDX.Mathematics.Interop;

namespace Melnotro.Sch.Painter
{
    public class LineGridGeometryItem : GeometryItemBase
    {
        /// <summary>
        /// Both rectangles are stored transformed and normalized by TransformRect; rect anchors
        /// where the lines fall, and clipRect bounds them.
        /// </summary>
        RawRectangleF rect;
        RawRectangleF clipRect;

        float gridSize;

        PenInfo fullPen;
        PenInfo halfPen;

        /// <summary>
        /// Both corners are mapped, then reordered with Min/Max, since a rotation or flip can swap
        /// them.
        /// </summary>
        private RawRectangleF TransformRect(Rect rect, IDrawTransform worldTransform)
        {
            var x0 = rect.Left;
            var x1 = rect.Right;
            var y0 = rect.Top;
            var y1 = rect.Bottom;
            worldTransform.ApplyCoordXY(ref x0, ref y0);
            worldTransform.ApplyCoordXY(ref x1, ref y1);
            return new RawRectangleF((float)Math.Min(x0, x1), (float)Math.Min(y0, y1), (float)Math.Max(x0, x1), (float)Math.Max(y0, y1));
        }

        public LineGridGeometryItem(Rect rect, Rect clipRect, double gridSize, PenInfo fullPen, PenInfo halfPen, IDrawTransform worldTransform)
        {
            this.rect = TransformRect(rect, worldTransform);
            this.clipRect = TransformRect(clipRect, worldTransform);

            this.gridSize = (float)worldTransform.ApplyZoom(gridSize);
            this.fullPen = fullPen.Transform(worldTransform);
            this.halfPen = halfPen.Transform(worldTransform);
        }

        private void DrawLineGrid(I2DGraphics graphics, RawRectangleF drawRect, RawRectangleF drawClip, float zoom)
        {
            // Spacing under 6 pixels draws nothing; from 6 up to 60 pixels uses halfPen, and 60 or
            // more uses fullPen.
            if (gridSize * zoom < 6)
                return;

            PenInfo pen;
            if (gridSize * zoom < 60)
                pen = this.halfPen;
            else
                pen = this.fullPen;

            var x2 = Math.Min(drawRect.Right, drawClip.Right);
            var x1 = Math.Max(drawRect.Left, drawClip.Left);
            var y1 = Math.Max(drawRect.Top, drawClip.Top);
            var y2 = Math.Min(drawRect.Bottom, drawClip.Bottom);

            // Each line's ends are pulled inside the visible area so its width does not overshoot
            // the edges. With anti-aliasing this is half the zoomed width, otherwise the full
            // width.
            float penAdj;
            if (RenderingSettings.UseAntiAliasing)
                penAdj = pen.ZoomedWidth / 2;
            else
                penAdj = pen.ZoomedWidth;

            // Vertical lines run from rect.Left in steps of gridSize; only those strictly between
            // x1 and x2 are drawn.
            for (var x = rect.Left; x < x2; x += gridSize)
            {
                if (x > x1)
                    graphics.DrawLine(pen, x, y1 + penAdj, x, y2 - penAdj);
            }

            // Horizontal lines run upward from rect.Bottom; only those strictly between y1 and y2
            // are drawn.
            for (var y = rect.Bottom; y > y1; y -= gridSize)
            {
                if (y < y2)
                    graphics.DrawLine(pen, x1 + penAdj, y, x2 - penAdj, y);
            }
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            halfPen.UpdateZoom(zoom);
            fullPen.UpdateZoom(zoom);

            var resClipRect = RawRectangleFHelper.Intersect(clipRect, drawRect);

            DrawLineGrid(graphics, rect, resClipRect, zoom);
        }
        
        public override void Dispose()
        {
            fullPen.Dispose();
            halfPen.Dispose();
        }

        public override void MakeTransparent(byte alpha)
        {
            fullPen.MakeTransparent(alpha);
            halfPen.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            fullPen.ClearCache();
            halfPen.ClearCache();
        }

        /// <summary>
        /// The item's extent is the transformed clip rectangle.
        /// </summary>
        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = clipRect.Left;
            x2 = clipRect.Right;
            y1 = clipRect.Top;
            y2 = clipRect.Bottom;
        }
    }
}
