/*
 * Draws a hot-spot marker as four small filled squares at the corners of a box around a point. The
 * constructor passes the brush and the point through the world transform once, so Draw works in
 * transformed coordinates. Draw divides its sizes by zoom, so the marker's size stays fixed as
 * zoom changes. The remaining overrides forward to the brush.
 */
using Melnotro.GeometryMaker;
using Melnotro.GeometryMaker.GeometryItem;
using SharpDX.Mathematics.Interop;

namespace Melnotro.Sch.Painter
{
    public class HotSpotGeometryItem : GeometryItemBase
    {
        BrushInfo brush;
        float xc;
        float yc;

        public HotSpotGeometryItem(BrushInfo brush, double xc, double yc, IDrawTransform worldTransform)
        {
            this.brush = brush.Transform(worldTransform);
            double x = xc;
            double y = yc;
            worldTransform.ApplyCoordXY(ref x, ref y);
            this.xc = (float)x;
            this.yc = (float)y;
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            if (brush != null)
            {
                // The box has a half-size of 3/zoom, and each corner square is 2/zoom wide. With
                // zoom 2 and center (10,10), the box spans 8.5 to 11.5 and the top-left square
                // covers 8.5 to 9.5.
                float attenuationFactor = 3.0f;
                float left = xc - attenuationFactor / zoom;
                float top = yc - attenuationFactor / zoom;
                float right = xc + attenuationFactor / zoom;
                float bottom = yc + attenuationFactor / zoom;

                float fakeThinkness = 2.0f;

                graphics.FillRectangle(brush, left, top, left + fakeThinkness / zoom, top + fakeThinkness / zoom);
                graphics.FillRectangle(brush, left, bottom - fakeThinkness / zoom, left + fakeThinkness / zoom, bottom);
                graphics.FillRectangle(brush, right - fakeThinkness / zoom, bottom - fakeThinkness / zoom, right, bottom);
                graphics.FillRectangle(brush, right - fakeThinkness / zoom, top, right, top + fakeThinkness / zoom);
            }
        }

        public override void Dispose()
        {
            brush?.Dispose();
        }

        public override void MakeTransparent(byte alpha)
        {
            brush?.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            brush?.ClearCache();
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // Bounds collapse to the center point; the marker's drawn extent is not included.
            x1 = xc;
            x2 = xc;
            y1 = yc;
            y2 = yc;
        }
    }
}
