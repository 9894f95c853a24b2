/*
 * Places an image in a transformed rectangle and draws it through a device context when the
 * graphics target offers one. The constructor maps both corners through the world transform and
 * stores them with x1 ≤ x2 and y1 ≤ y2. Draw asks for a DC. When it gets one, it draws directly at
 * device-pixel positions, using the metafile call when IsMetaFile is set. Otherwise it first
 * renders the image into an oversized bitmap and draws that bitmap into the rectangle. The DC is
 * released in a finally block on every path.
 */
using System;

using Melnotro.GeometryMaker.GeometryItem;

using Melnotro.GeometryMaker;

using SCHInterfaces;

using SharpDX.Mathematics.Interop;
using SharpDX;

using Rt_Util;

namespace Melnotro.Sch.Painter
{
    public class SchImageGeomeryItem : GeometryItemBase
    {
        /// <summary>
        /// Oversampling factor for the bitmap path: the image is drawn at twice the current zoom
        /// and then scaled down.
        /// </summary>
        const float DrawImgMult = 2;

        ISchImage image;
        float x1;
        float y1;
        float x2;
        float y2;
        TPaintColorMode colorMode;

        public SchImageGeomeryItem(ISchImage image, double x1, double y1, double x2, double y2, 
            IDrawTransform worldTransform, TPaintColorMode colorMode)
        {
            this.image = image;
            this.colorMode = colorMode;

            var X1 = x1;
            var Y1 = y1;
            worldTransform.ApplyCoordXY(ref X1, ref Y1);

            var X2 = x2;
            var Y2 = y2;
            worldTransform.ApplyCoordXY(ref X2, ref Y2);

            this.x1 = (float)Math.Min(X1, X2);
            this.y1 = (float)Math.Min(Y1, Y2);
            this.x2 = (float)Math.Max(X1, X2);
            this.y2 = (float)Math.Max(Y1, Y2);
        }

        /// <summary>
        /// Chooses DrawToMetafileHDC over DrawToHDC when a DC is available; it has no effect on the
        /// bitmap path.
        /// </summary>
        public bool IsMetaFile { get; set; }

        private int Round(float x)
        {
            return (int)Math.Round(x);
        }

        /// <summary>
        /// Example: a rectangle 100 by 50 at zoom 1.5 gives a factor of 3 and a 300 by 150 bitmap.
        /// The image is drawn into the bitmap through the bitmap graphics' HDC, which is released
        /// in finally before the bitmap is used. Any cache item that DrawImage returns is disposed
        /// at once, because the bitmap it was built from is disposed when the using block ends.
        /// </summary>
        private void DrawWithBitmap(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            var zoom1 = zoom * DrawImgMult;
            using (var bitmap = new System.Drawing.Bitmap(Round((x2 - x1) * zoom1), Round((y2 - y1) * zoom1)))
            {
                using (var graph = System.Drawing.Graphics.FromImage(bitmap))
                {
                    var dc = graph.GetHdc();
                    try
                    {
                        image.DrawToHDC(dc, 0, 0, bitmap.Width, bitmap.Height, colorMode);
                    }
                    finally
                    {
                        graph.ReleaseHdc(dc);
                    }
                }

                IDisposable cacheBItem = null;
                graphics.DrawImage(bitmap, x1, y1, x2 - x1, y2 - y1, 1, ref cacheBItem);
                if (cacheBItem != null)
                    cacheBItem.Dispose();
            }
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            var dc = graphics.GetDC();
            try
            {
                // A zero handle means the target has no DC, so the image is rasterized instead.
                if (dc == IntPtr.Zero)
                {
                    DrawWithBitmap(graphics, drawRect, zoom);
                    return;
                }

                if (IsMetaFile)
                {
                    // Positions are offsets from the visible area's top-left, scaled by zoom and
                    // rounded to whole device pixels.
                    image.DrawToMetafileHDC(dc, Round((x1 - drawRect.Left) * zoom), Round((y1 - drawRect.Top) * zoom), Round((x2 - x1) * zoom), Round((y2 - y1) * zoom), colorMode);
                }
                else
                {
                    image.DrawToHDC(dc, Round((x1 - drawRect.Left) * zoom), Round((y1 - drawRect.Top) * zoom), Round((x2 - x1) * zoom), Round((y2 - y1) * zoom), colorMode);
                }
            }
            finally
            {
                graphics.RelaseDC();
            }
        }

        /// <summary>
        /// Drops the reference to the image without disposing it.
        /// </summary>
        public override void Dispose()
        {
            ClearCache();
            image = null;
        }

        public override void MakeTransparent(byte alpha)
        {
        }

        public override void ClearCache()
        {
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = this.x1;
            x2 = this.x2;
            y1 = this.y1;
            y2 = this.y2;
        }
    }
}
