/*
 * Draws one image at one or more source/destination rectangle pairs held in an
 * ImageGeometryCoords, all at the item's alpha and sharing one cache slot with the graphics
 * backend. The first constructor builds the coords from a single rectangle run through the world
 * transform; the second takes ready-made coords. ownImage decides whether Dispose also disposes
 * the image. Bounds are the union of all destination rectangles.
 */
using SharpDX.Mathematics.Interop;
using System;
using System.Drawing;

namespace Melnotro.GeometryMaker.GeometryItem
{
    public class ImageGeometryItem : GeometryItemBase
    {
        Image bitmap;
        IDisposable cacheItem;
        float alpha;
        bool ownImage;

        ImageGeometryCoords coords;

        public ImageGeometryItem(Image bitmap, double x1, double y1, double x2, double y2, double alpha, IDrawTransform worldTransform, bool ownImage)
        {
            this.bitmap = bitmap;

            coords = new ImageGeometryCoords();
            coords.Add(bitmap, x1, y1, x2, y2, worldTransform);

            this.alpha = (float)alpha;
            this.ownImage = ownImage;
        }

        public ImageGeometryItem(Bitmap bitmap, ImageGeometryCoords coords, double alpha, bool ownImage)
        {
            this.bitmap = bitmap;
            this.coords = coords;
            this.alpha = (float)alpha;
            this.ownImage = ownImage;
        }

        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            for (int i = 0; i < coords.Count; i++)
            {
                // Only pairs for which TryGet accepts the current drawRect are drawn.
                if (coords.TryGet(i, drawRect, out var source, out var dest))
                {
                    graphics.DrawImage(bitmap, source, dest, alpha, ref cacheItem);
                }
            }
        }

        public override void Dispose()
        {
            ClearCache();
            if (ownImage)
                bitmap.Dispose();
            bitmap = null;
        }

        public override void MakeTransparent(byte alpha)
        {
            // Alpha can only drop: at 255, a call with 128 gives 128, and a later call with 200
            // leaves it at 128.
            this.alpha = Math.Min(this.alpha, (float)alpha);
        }

        public override void ClearCache()
        {
            cacheItem?.Dispose();
            cacheItem = null;
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // Entry 0 seeds the union, and each later destination rectangle is merged into it.
            coords.Get(0, out _, out var destRect);
            var destRect_ = destRect;
            for (int i = 1; i < coords.Count; i++)
            {
                coords.Get(i, out _, out destRect);
                destRect_ = RawRectangleFHelper.Union(destRect_, destRect);
            }
            x1 = destRect_.Left;
            x2 = destRect_.Right;
            y1 = destRect_.Top;
            y2 = destRect_.Bottom;
        }
    }
}
