/*
 * Draws a grid of dots over a rectangle, with each dot's shape chosen from the on-screen grid
 * spacing. The constructor maps both rectangles, the spacing and four pens through the world
 * transform once. Each Draw call then rescales the pens for the current zoom and clips the stored
 * clip rectangle against the visible area. DrawDotGrid walks the lattice and asks GetSmartDotSize
 * for a level from 1 to 4 at each point. Each level is drawn with its own shape and pen.
 */
using System;
using System.Windows;
using System.Windows.Media;

using SharpDX.Mathematics.Interop;

using Melnotro.GeometryMaker.GeometryItem;

using Melnotro.GeometryMaker;

namespace Melnotro.Sch.Painter
{
    public class DotGridGeometryItem : GeometryItemBase
    {
        /// <summary>
        /// Both rectangles are kept in transformed coordinates with Left ≤ Right and Top ≤ Bottom;
        /// rect anchors the dot lattice, and clipRect limits drawing and gives the item's bounds.
        /// </summary>
        RawRectangleF rect;
        RawRectangleF clipRect;

        /// <summary>
        /// Spacing after the world transform's zoom; multiplied by the render zoom it gives the
        /// spacing in device pixels.
        /// </summary>
        float gridSize;

        PenInfo pen;

        /// <summary>
        /// backPen0 draws level-2 dots; backPen1 and backPen2 draw the vertical outer strokes of
        /// levels 3 and 4.
        /// </summary>
        PenInfo backPen0;
        PenInfo backPen1;
        PenInfo backPen2;

        GridDotSize dotSize;

        /// <summary>
        /// Both corners go through the transform and are then reordered with Min/Max, because a
        /// rotation can swap them; a 180° turn maps the old Left to the larger x.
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

        public DotGridGeometryItem(Rect rect, Rect clipRect, double gridSize, PenInfo pen, PenInfo backPen0, PenInfo backPen1, PenInfo backPen2, GridDotSize dotSize, IDrawTransform worldTransform)
        {
            this.rect = TransformRect(rect, worldTransform);
            this.clipRect = TransformRect(clipRect, worldTransform);

            this.gridSize = (float)worldTransform.ApplyZoom(gridSize);
            this.pen = pen.Transform(worldTransform);
            this.backPen0 = backPen0.Transform(worldTransform);
            this.backPen1 = backPen1.Transform(worldTransform);
            this.backPen2 = backPen2.Transform(worldTransform);

            this.dotSize = dotSize;
        }

        /// <summary>
        /// z1 is the rounded pixel spacing and z2 is a tenth of it. Styles whose names contain
        /// Small step on z1 at 33 and 70 and never go above level 3. The other styles step on z2 at
        /// 6, 33 and 70, up to level 4. Example: a large style at 120 px spacing gives z2 = 12,
        /// which is above 6 and at most 33, so the result is 2. Only after the first threshold
        /// passes do the NoneOnAxes styles force level 1 for points within 0.5 of the centre lines.
        /// </summary>
        private int GetSmartDotSize(int z1, int z2, float x, float y, GridDotSize dotStyle)
        {
            int result = 1;

            if ((dotStyle != GridDotSize.GridDotSmall) && (dotStyle != GridDotSize.GridDotSmallNoneOnAxes) && (z2 <= 6))
                return result;
            else if (((dotStyle == GridDotSize.GridDotSmall) || (dotStyle == GridDotSize.GridDotSmallNoneOnAxes)) && (z1 <= 33))
                return result;

            if ((dotStyle == GridDotSize.GridDotLargeNoneOnAxes) || (dotStyle == GridDotSize.GridDotSmallNoneOnAxes))
            {
                if ((Math.Abs(x) < 0.5f) || (Math.Abs(y) < 0.5f))
                    return result;
            }

            result = 2;

            if ((dotStyle != GridDotSize.GridDotSmall) && (dotStyle != GridDotSize.GridDotSmallNoneOnAxes) && (z2 <= 33))
                return result;
            else if (((dotStyle == GridDotSize.GridDotSmall) || (dotStyle == GridDotSize.GridDotSmallNoneOnAxes)) && (z1 <= 70))
                return result;

            result = 3;

            if ((dotStyle == GridDotSize.GridDotSmall) || (dotStyle == GridDotSize.GridDotSmallNoneOnAxes))
                return result;
            else if (z2 <= 70)
                return result;

            return 4;
        }

        /// <summary>
        /// Level 2: two strokes, each one device pixel long (zoom1 is 1/zoom), running right and
        /// down from the point.
        /// </summary>
        private void DrawLargeGridDot0(I2DGraphics graphics, float x, float y, PenInfo pen, float zoom1)
        {
            graphics.DrawLine(pen, x, y, x + zoom1, y);
            graphics.DrawLine(pen, x, y, x, y + zoom1);
        }

        /// <summary>
        /// Level 3: a plus sign one pixel each way from the point, with two vertical back-pen
        /// strokes at its left and right edges.
        /// </summary>
        private void DrawLargeGridDot1(I2DGraphics graphics, float x, float y, PenInfo pen, PenInfo backPen, float zoom1)
        {
            graphics.DrawLine(backPen, x - zoom1, y - zoom1, x - zoom1, y + zoom1);
            graphics.DrawLine(backPen, x + zoom1, y - zoom1, x + zoom1, y + zoom1);
            graphics.DrawLine(pen, x - zoom1, y, x + zoom1, y);
            graphics.DrawLine(pen, x, y - zoom1, x, y + zoom1);
        }

        /// <summary>
        /// Level 4: a larger block of strokes reaching two pixels (zoom2) up and left of the point
        /// and one pixel right and down.
        /// </summary>
        private void DrawLargeGridDot2(I2DGraphics graphics, float x, float y, PenInfo pen, PenInfo backPen, float zoom1, float zoom2)
        {
            graphics.DrawLine(backPen, x - zoom2, y - zoom2, x - zoom2, y + zoom1);
            graphics.DrawLine(backPen, x + zoom1, y - zoom2, x + zoom1, y + zoom1);
            graphics.DrawLine(pen, x, y - zoom2, x, y + zoom1);
            graphics.DrawLine(pen, x + zoom1, y - zoom1, x + zoom1, y);
            graphics.DrawLine(pen, x - zoom1, y - zoom2, x - zoom1, y + zoom1);
            graphics.DrawLine(pen, x - zoom2, y - zoom2, x - zoom2, y);
        }
        
        private void DrawDotGrid(I2DGraphics graphics, RawRectangleF drawRect, RawRectangleF drawClip, float zoom)
        {
            // Below 6 pixels between points nothing is drawn, not even the outline; for example,
            // spacing 10 at zoom 0.5 gives 5.
            if (gridSize * zoom < 6)
                return;

            // Centre of the grid rectangle; GetSmartDotSize measures each point's offset from it
            // to find the axes.
            var ox = (drawRect.Left + drawRect.Right) / 2;
            var oy = (drawRect.Top + drawRect.Bottom) / 2;

            // Visible area: the grid rectangle intersected with the clip.
            var x2 = Math.Min(drawRect.Right, drawClip.Right);
            var x1 = Math.Max(drawRect.Left, drawClip.Left);
            var y1 = Math.Max(drawRect.Top, drawClip.Top);
            var y2 = Math.Min(drawRect.Bottom, drawClip.Bottom);

            graphics.DrawRectangle(pen, x1, y1, x2, y2);

            // zoom2 and zoom3 are the z1 and z2 inputs of GetSmartDotSize. zoom1, zoom4 and zoom5
            // are 1, ½ and 2 device pixels in the units passed to graphics.
            var zoom2 = (int)Math.Round(gridSize * zoom);
            var zoom3 = (int)Math.Round(gridSize * zoom / 10);
            var zoom1 = 1 / zoom;
            var zoom5 = zoom1 * 2;
            var zoom4 = zoom1 / 2;
            // Columns start at rect.Left, and rows start at rect.Bottom and move upward. Each
            // point therefore sits on the lattice tied to the grid rectangle, not to the clip. The
            // loop conditions stop at the right and top visible edges.
            for (float x = rect.Left; x < x2; x += gridSize)
            {
                for (float y = rect.Bottom; y > y1; y -= gridSize)
                {
                    switch (GetSmartDotSize(zoom2, zoom3, (x - ox), (y - oy), dotSize))
                    {
                        case 1:
                            // Levels 1 and 2 draw only strictly inside the left and bottom visible
                            // edges. Levels 3 and 4 allow 1 and 2 extra units there, so a dot just
                            // outside the edge can still show.
                            if ((x > x1) && (y < y2))
                                graphics.DrawLine(pen, x - zoom4, y, x + zoom4, y);
                            break;
                        case 2:
                            if ((x > x1) && (y < y2))
                                DrawLargeGridDot0(graphics, x, y, backPen0, zoom1);
                            break;
                        case 3:
                            if ((x > x1 - 1) && (y < y2 + 1))
                                DrawLargeGridDot1(graphics, x, y, pen, backPen1, zoom1);
                            break;
                        default:
                            if ((x > x1 - 2) && (y < y2 + 2))
                                DrawLargeGridDot2(graphics, x, y, pen, backPen2, zoom1, zoom5);
                            break;

                    }
                }
            }
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            pen.UpdateZoom(zoom);

            backPen0.UpdateZoom(zoom);
            backPen1.UpdateZoom(zoom);
            backPen2.UpdateZoom(zoom);

            // The clip is recomputed on each call, so the same item can be drawn into different
            // visible areas.
            var resClipRect = RawRectangleFHelper.Intersect(clipRect, drawRect);

            DrawDotGrid(graphics, rect, resClipRect, zoom);
        }

        public override void Dispose()
        {
            pen.Dispose();

            backPen0.Dispose();
            backPen1.Dispose();
            backPen2.Dispose();
        }

        public override void MakeTransparent(byte alpha)
        {
            pen.MakeTransparent(alpha);

            backPen0.MakeTransparent(alpha);
            backPen1.MakeTransparent(alpha);
            backPen2.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            pen.ClearCache();

            backPen0.ClearCache();
            backPen1.ClearCache();
            backPen2.ClearCache();
        }

        /// <summary>
        /// Reports the transformed clip rectangle, not the lattice rectangle, as the item's extent.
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
