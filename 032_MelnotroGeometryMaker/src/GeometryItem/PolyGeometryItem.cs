/*
 * Holds one or more polylines or polygons already converted to float output coordinates, with an
 * optional pen and brush. The constructors run every point, and the pen and brush, through the
 * world transform once, so Draw only forwards stored data to I2DGraphics. Two cache slots keep
 * whatever the graphics surface prepares for filling and for stroking; ClearCache and Dispose
 * release them so they are rebuilt on the next Draw. Bounds are the union of the point bounds of
 * all rings.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using SharpDX.Mathematics.Interop;
using RectangleF = System.Drawing.RectangleF;

namespace Melnotro.GeometryMaker.GeometryItem
{
    /// <summary>
    ///     14.09.2016
    ///     Класс графичкского объекта - полигона или полилинии
    /// </summary>
    public class PolyGeometryItem : GeometryItemBase
    {
        #region Constructors

        /// <summary>
        /// The single-ring form leaves fillMode at its default value, FillMode.Alternate.
        /// </summary>
        public PolyGeometryItem(PenInfo pen, BrushInfo brush, System.Windows.Point[] points,
            IDrawTransform worldTransform)
        {
            this.pen = pen?.Transform(worldTransform);
            this.brush = brush?.Transform(worldTransform);
            this.points = new[] {TransformPoints(points, worldTransform)};
        }

        public PolyGeometryItem(PenInfo pen, BrushInfo brush, System.Windows.Point[][] points, FillMode fillMode,
            IDrawTransform worldTransform)
        {
            this.pen = pen?.Transform(worldTransform);
            this.brush = brush?.Transform(worldTransform);
            this.points = new RawVector2[points.Length][];
            for (var i = 0; i < points.Length; i++) this.points[i] = TransformPoints(points[i], worldTransform);
            this.fillMode = fillMode;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies each point's doubles, lets ApplyCoordXY rewrite them in place, then narrows them
        /// to float; the result has the same length as the input.
        /// </summary>
        private RawVector2[] TransformPoints(System.Windows.Point[] points, IDrawTransform worldTransform)
        {
            var rawPoints = new RawVector2[points.Length];
            for (var i = 0; i < points.Length; i++)
            {
                var x = points[i].X;
                var y = points[i].Y;
                worldTransform.ApplyCoordXY(ref x, ref y);
                rawPoints[i] = new RawVector2((float) x, (float) y);
            }
            return rawPoints;
        }

        #endregion

        #region Fields

        private readonly PenInfo pen;
        private readonly BrushInfo brush;
        private readonly RawVector2[][] points;
        private readonly FillMode fillMode;
        private IDisposable fillCache;
        private IDisposable drawCache;

        #endregion

        #region Overrides

        #region Methods

        // ReSharper disable once UnusedParameter.Local
        public override void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            // The fill comes first so the outline is drawn on top of it; each part is skipped when
            // its pen or brush is null.
            if (brush != null) graphics.FillPolygons(brush, points, fillMode, ref fillCache);
            if (pen != null)
            {
                // Refreshes the pen for the current zoom before each stroke.
                pen.UpdateZoom(zoom);
                graphics.DrawPolygons(pen, points, ref drawCache);
            }
        }

        public override void Dispose()
        {
            ClearCache();
        }

        #endregion

        public override void MakeTransparent(byte alpha)
        {
            if (pen != null) pen.MakeTransparent(alpha);
            if (brush != null) brush.MakeTransparent(alpha);
        }

        public override void ClearCache()
        {
            pen?.ClearCache();
            brush?.ClearCache();
            // Nulling the slot after Dispose means the next Draw passes an empty slot, so the
            // surface prepares fresh resources.
            fillCache?.Dispose();
            fillCache = null;
            drawCache?.Dispose();
            drawCache = null;
        }

        protected override void CalcBounds(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // With no rings, the ref bounds are left exactly as the caller passed them.
            if (points.Length == 0) return;
            // Seeds the result from the first ring, then unions in each later ring.
            var r = GeometryUtils.CalcPointsBounds(points[0]);
            for (var i = 1; i < points.Length; i++)
            {
                r = RawRectangleFHelper.Union(r, GeometryUtils.CalcPointsBounds(points[i]));
            }
            x1 = r.Left;
            x2 = r.Right;
            y1 = r.Top;
            y2 = r.Bottom;
        }

        #endregion

    }
}

namespace Melnotro.GeometryMaker
{
    //тип линии пера
    public enum DashStyleInfo
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        // The painter's names for the same styles.
        DashStyleSolid = Solid,
        DashStyleDashed = Dash,
        DashStyleDotted = Dot,
        DashStyleDashDot = DashDot,
        DashStyleDashDotDot = DashDotDot,
    }

    public enum BrushType
    {
        Solid,
        LinearGradient
    }
}
