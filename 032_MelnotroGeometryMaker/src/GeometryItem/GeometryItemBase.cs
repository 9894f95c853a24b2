/*
 * Abstract base for drawable items: subclasses supply drawing, cache release, transparency and a
 * bounds computation. GetBounds runs CalcBounds on its first call and memoizes the result. When
 * Clip is set, GeometryItemsGroup pushes it around the item's Draw.
 */
using System;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker.GeometryItem
{
    public abstract class GeometryItemBase: IDisposable
    {
        /// <summary>
        /// Null until GetBounds first runs; nothing in this class resets it.
        /// </summary>
        private RawRectangleF? bounds;

        protected GeometryItemBase()
        {
        }

        protected abstract void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2);
        public abstract void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom);
        public abstract void Dispose();
        public abstract void ClearCache();
        public abstract void MakeTransparent(byte alpha);

        public RawRectangleF GetBounds()
        {
            if (!bounds.HasValue)
            {
                var currentBounds = new RawRectangleF(0, 0, 0, 0);
                CalcBounds(ref currentBounds.Left, ref currentBounds.Top, ref currentBounds.Right, ref currentBounds.Bottom);
                bounds = currentBounds;
            }
            return bounds.Value;
        }

        public RawRectangleF? Clip { get; set; }
    }
}
