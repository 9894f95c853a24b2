/*
 * Describes a fill as either a solid color or a two-color linear gradient, and turns it on demand
 * into a GDI+ or Direct2D brush. Gradient end points pass through the world transform when the
 * object is built, so the stored points are already in drawing coordinates. The first ToGdiBrush
 * or ToDirectXBrush call creates the brush and keeps it in one shared cache field, and later calls
 * return that object. ClearCache and Dispose release it, and MakeTransparent calls ClearCache so
 * the next request rebuilds the brush with the new alpha.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
    public class BrushInfo : IDisposable
    {
        /// <summary>
        /// Holds the brush last produced by either conversion method; null means the next request
        /// builds a new one.
        /// </summary>
        private object cache;
        /// <summary>
        /// Set only when a Direct2D gradient brush is built; ClearCache disposes it together with
        /// the cached brush.
        /// </summary>
        private GradientStopCollection stopCollection;

        public Color Color { get; set; }
        public Color ColorTo { get; set; }
        public PointF PointFrom { get; set; }
        public PointF PointTo { get; set; }
        public BrushType Type { get; set; }

        public BrushInfo(Color color)
        {
            Color = color;
            Type = BrushType.Solid;
        }

        /// <summary>
        /// The two end points go through worldTransform one after the other, each as its own x/y
        /// pair, and are then narrowed to float for both GDI+ and Direct2D use.
        /// </summary>
        public BrushInfo(Color colorFrom, Color colorTo, System.Windows.Point pointFrom, System.Windows.Point pointTo, IDrawTransform worldTransform)
        {
            var x1 = pointFrom.X;
            var y1 = pointFrom.Y;

            worldTransform.ApplyCoordXY(ref x1, ref y1);
            PointFrom = new PointF((float)x1, (float)y1);

            var x2 = pointTo.X;
            var y2 = pointTo.Y;

            worldTransform.ApplyCoordXY(ref x2, ref y2);
            PointTo = new PointF((float)x2, (float)y2);

            Color = colorFrom;
            ColorTo = colorTo;
            Type = BrushType.LinearGradient;
        }

        /// <summary>
        /// Disposes the cached brush if it is disposable and the gradient stop collection if one
        /// exists, then drops the cache so the next conversion call builds a new brush.
        /// </summary>
        public void ClearCache()
        {
            var disposable = cache as IDisposable;

            disposable?.Dispose();

            stopCollection?.Dispose();
            
            cache = null;
        }

        public void Dispose()
        {
            ClearCache();
        }

        public BrushInfo Transform(IDrawTransform transform)
        {
            return this;
        }

        #region GDI

        private System.Drawing.Brush InternalToGdiBrush()
        {
            // Any Type value other than the two gradient/solid cases falls back to a solid brush
            // of Color.
            switch (Type)
            {
                case BrushType.Solid:
                    return new SolidBrush(Color);

                case BrushType.LinearGradient:
                    return new System.Drawing.Drawing2D.LinearGradientBrush(PointFrom, PointTo, Color, ColorTo);

                default:
                    return new SolidBrush(Color);
            }
        }

        public System.Drawing.Brush ToGdiBrush()
        {
            // Lazy creation: the first call builds the brush, and later calls reuse it until
            // ClearCache runs.
            if (cache == null)
            {
                cache = InternalToGdiBrush();
            }

            return (System.Drawing.Brush)cache;
        }

        #endregion

        #region DirectX

        /// <summary>
        /// The gradient runs from PointFrom to PointTo, with Color at position 0 and ColorTo at
        /// position 1.
        /// </summary>
        private SharpDX.Direct2D1.Brush InternalToDirectXBrush(RenderTarget target)
        {
            switch (Type)
            {
                case BrushType.Solid:
                    return new SolidColorBrush(target, ColorUtils.ToDirectXColor(Color));

                case BrushType.LinearGradient:
                    var startPoint = new RawVector2(PointFrom.X, PointFrom.Y);
                    var endPoint = new RawVector2(PointTo.X, PointTo.Y);

                    var properties = new LinearGradientBrushProperties
                    {
                        StartPoint = startPoint,
                        EndPoint = endPoint
                    };

                    var gradientStop1 = new GradientStop { Color = ColorUtils.ToDirectXColor(Color), Position = 0.0f };
                    var gradientStop2 = new GradientStop { Color = ColorUtils.ToDirectXColor(ColorTo), Position = 1.0f };
                    // Create array of GradientStop 
                    var gsc = new GradientStop[] { gradientStop1, gradientStop2 };

                    stopCollection = new SharpDX.Direct2D1.GradientStopCollection(target, gsc);

                    return new SharpDX.Direct2D1.LinearGradientBrush(target, properties, stopCollection);
                
                default:
                    return new SolidColorBrush(target, ColorUtils.ToDirectXColor(Color));
            }
        }

        public SharpDX.Direct2D1.Brush ToDirectXBrush(RenderTarget target)
        {
            // Once cached, the same brush comes back whatever target is passed later; ClearCache
            // makes the next call build it against the given target.
            if (cache == null)
            {
                cache = InternalToDirectXBrush(target);
            }

            return (SharpDX.Direct2D1.Brush)cache;
        }

        #endregion

        /// <summary>
        /// Only lowers opacity and keeps the RGB values: with Color.A = 255 and alpha = 128 the
        /// color becomes A = 128, but with Color.A = 100 and alpha = 128 nothing changes and the
        /// cache stays.
        /// </summary>
        public void MakeTransparent(byte alpha)
        {
            if (Color.A <= alpha)
            {
                return;
            }

            Color = Color.FromArgb(alpha, Color);

            // The cached brush still carries the old color, so it must be dropped for the new
            // alpha to take effect.
            ClearCache();
        }
    }
}
