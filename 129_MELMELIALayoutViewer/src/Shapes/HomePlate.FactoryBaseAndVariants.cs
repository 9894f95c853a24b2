/*
 * Builds Direct2D outlines for two pad symbols: a horizontal hexagon drawn as a closed polygon,
 * and an inverted home plate whose corners and notch are rounded with arcs. Each Shape subclass
 * reads its symbol from the pad, builds the outline around the pad centre, then passes it through
 * Shape.Transform with the pad orientation inside a using block that disposes the untransformed
 * path. InvertedHomePlateFactory fills point and arc arrays in GetSegments, and BuildGeometry
 * consumes them in a fixed order.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class HomePlateFactoryBase : ShapeFactoryBase
    { 
        /// <summary>
        /// Treats height and the width shortened by radius as the legs of a right triangle; beta is
        /// its hypotenuse and sqrt(beta² − radius²) is the tangent length from that distance to a
        /// circle of that radius, split into X and Y legs at alpha = π/2 − (omega + theta).
        /// Example: height 4, width 4, radius 1 gives side 3, beta 5, alpha ≈ 0.726, tangent ≈
        /// 4.899, result ≈ (3.66, −3.25).
        /// </summary>
        protected SharpDX.Vector2 GetArcOffset(float height, float width, float radius)
        {
            // Any zero argument returns a zero offset, so a symbol with no cut or no acute radius
            // adds nothing to the arc endpoints.
            if (MathUtil.IsZero(height) || MathUtil.IsZero(width) || MathUtil.IsZero(radius))
            {
                return Vector2.Zero;
            }

            var optSideLength = width - radius;

            var omega = Math.Atan(optSideLength / height);

            var beta = Math.Sqrt((height * height) + (optSideLength * optSideLength));

            var theta = Math.Asin(radius / beta);

            var alpha = 0.5 * Math.PI - (omega + theta);

            var xSideLength = Math.Sqrt((beta * beta) - (radius * radius));

            var xLeg = Math.Cos(alpha) * xSideLength;

            var yLeg = Math.Sin(alpha) * xSideLength;

            // The Y leg comes back negated; callers then flip each component separately to mirror
            // the offset onto either notch edge.
            return new Vector2((float)xLeg, (float)(-1 * yLeg));
        }

    }

    class HorizontalHexagon : Shape
    {
        public HorizontalHexagon(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            Geometry = GetGeometry(d2dFactory, pad, Centre);
        }

        static SharpDX.Direct2D1.Geometry GetGeometry(Factory factory, Pad pad, SharpDX.Vector2 centre)
        {
            // The pad's symbol must be a HorizontalHexagonSymbol; otherwise the as cast yields
            // null and the next line throws.
            var symbol = pad.Symbol as HorizontalHexagonSymbol;

            var cornerSize = symbol.CornerSize;
            var xHalf = symbol.Size.Width / 2;
            var yHalf = symbol.Size.Height / 2;
            var points = new SharpDX.Mathematics.Interop.RawVector2[5];

            // Example with width 10, height 4, CornerSize 2 at the origin: start (−3, 2), then (3,
            // 2), (5, 0), (3, −2), (−3, −2), (−5, 0), and the closed figure joins back to the
            // start.
            var startPoint = new SharpDX.Mathematics.Interop.RawVector2(centre.X - (xHalf - cornerSize), centre.Y + yHalf);

            points[0] = new SharpDX.Mathematics.Interop.RawVector2(centre.X + (xHalf - cornerSize), centre.Y + yHalf);
            points[1] = new SharpDX.Mathematics.Interop.RawVector2(centre.X + xHalf, centre.Y);
            points[2] = new SharpDX.Mathematics.Interop.RawVector2(centre.X + (xHalf - cornerSize), centre.Y - yHalf);
            points[3] = new SharpDX.Mathematics.Interop.RawVector2(centre.X - (xHalf - cornerSize), centre.Y - yHalf);
            points[4] = new SharpDX.Mathematics.Interop.RawVector2(centre.X - xHalf, centre.Y);

            using (var geometry = new PathGeometry(factory))
            {
                var sink = geometry.Open();
                sink.BeginFigure(startPoint, FigureBegin.Filled);
                sink.AddLines(points);
                sink.EndFigure(FigureEnd.Closed);
                sink.Close();
                return Shape.Transform(factory, geometry, pad.Orientation, centre);
            }
        }
    }

    class InvertedHomePlate : Shape
    {
        public InvertedHomePlate(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as InvertedHomePlateSymbol;
            var factory = new InvertedHomePlateFactory(d2dFactory, symbol, Centre);
            using (var path = factory.GetGeometry())
                Geometry = Shape.Transform(d2dFactory, path, pad.Orientation, Centre);
        }
    }

    class InvertedHomePlateFactory : HomePlateFactoryBase
    {
        readonly Factory m_d2dFactory;
        readonly InvertedHomePlateSymbol m_symbol;
        readonly Vector2 m_centre;

        public InvertedHomePlateFactory(Factory d2dFactory, InvertedHomePlateSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public SharpDX.Direct2D1.Geometry GetGeometry()
        {
            var (points, arcs) = GetSegments();
            return BuildGeometry(points, arcs);
        }

        /// <summary>
        /// The draw order must match the index layout of GetSegments, since each AddArc runs from
        /// the current point to its segment's Point; reordering joins the outline at the wrong
        /// places.
        /// </summary>
        SharpDX.Direct2D1.Geometry BuildGeometry(Vector2[] points, ArcSegment[] arcs)
        {
            var path = new PathGeometry(m_d2dFactory);
            var sink = path.Open();
            sink.BeginFigure(points[0], FigureBegin.Filled);
            sink.AddArc(arcs[0]);
            sink.AddArc(arcs[1]);
            sink.AddLine(points[1]);
            sink.AddArc(arcs[2]);
            sink.AddArc(arcs[3]);
            sink.AddLine(points[2]);
            sink.AddArc(arcs[4]);
            sink.AddArc(arcs[5]);
            sink.AddLine(points[3]);
            sink.AddArc(arcs[6]);
            sink.AddLine(points[4]);
            sink.AddArc(arcs[7]);
            sink.EndFigure(FigureEnd.Closed);
            sink.Close();
            return path;
        }

        (Vector2[] points, ArcSegment[] arcs) GetSegments()
        {
            // The acute corners and the notch, CutSize deep, sit on the +X side and the obtuse
            // corners on the −X side. Example with Width 10 and AcuteCornerRadius 1: points[0] is
            // m_centre + (4, halfY) and arcs[0] ends at m_centre + (5, halfY − 1).
            var points = new Vector2[5];
            var arcs = new ArcSegment[8];
            var halfX = m_symbol.Size.Width / 2;
            var halfY = m_symbol.Size.Height / 2;
            var acuteRadius = new SharpDX.Size2F(m_symbol.AcuteCornerRadius, m_symbol.AcuteCornerRadius);
            var obtuseRadius = new SharpDX.Size2F(m_symbol.ObtuseCornerRadius, m_symbol.ObtuseCornerRadius);

            // xy is half the notch depth and half the vertical run from the corner arc end to y =
            // 0; adding or subtracting the sign-flipped arc offset places points on the notch
            // edges above and below the centre line.
            Vector2 xyOffset = this.GetArcOffset((halfY - m_symbol.AcuteCornerRadius) / 2f, m_symbol.CutSize / 2, m_symbol.AcuteCornerRadius);
            var xy = new Vector2(m_symbol.CutSize / 2 , (halfY - m_symbol.AcuteCornerRadius) / 2);
            points[0] = m_centre + new Vector2(halfX - m_symbol.AcuteCornerRadius, halfY);
            arcs[0] = CreateArc(m_centre + new Vector2(halfX , halfY - m_symbol.AcuteCornerRadius), acuteRadius);

            arcs[1] = CreateArc(m_centre + new Vector2(halfX - m_symbol.CutSize, 0) + new Vector2(xyOffset.X, -xyOffset.Y) + xy , acuteRadius);

            points[1] = (m_centre + new Vector2(halfX, halfY - m_symbol.AcuteCornerRadius)) - xy - new Vector2(xyOffset.X, -xyOffset.Y);

            // arcs[2] ends exactly at the notch apex, CutSize in from the +X edge on the centre
            // line; its sweep, and that of arcs[3], is set to CounterClockwise explicitly.
            arcs[2] = CreateArc(m_centre + new Vector2(halfX - m_symbol.CutSize, 0) , acuteRadius);
            arcs[2].SweepDirection = SweepDirection.CounterClockwise;

            arcs[3] = CreateArc(m_centre + new Vector2(halfX, -1 * halfY + m_symbol.AcuteCornerRadius) + new Vector2(-xyOffset.X, -xyOffset.Y) + new Vector2(-xy.X, xy.Y) , acuteRadius);
            arcs[3].SweepDirection = SweepDirection.CounterClockwise;

            points[2] = m_centre + new Vector2(halfX - m_symbol.CutSize, 0) + new Vector2(xyOffset.X, xyOffset.Y) + new Vector2(xy.X, -xy.Y);

            arcs[4] = CreateArc(m_centre + new Vector2(halfX, -halfY + m_symbol.AcuteCornerRadius), acuteRadius);
            arcs[5] = CreateArc(m_centre + new Vector2(halfX - m_symbol.AcuteCornerRadius , -halfY), acuteRadius);

            points[3] = m_centre + new Vector2(-halfX + m_symbol.ObtuseCornerRadius, -halfY);

            arcs[6] = CreateArc(m_centre + new Vector2(-halfX, -halfY + m_symbol.ObtuseCornerRadius), obtuseRadius);

            points[4] = m_centre + new Vector2(-halfX, halfY - m_symbol.ObtuseCornerRadius);

            arcs[7] = CreateArc(m_centre + new Vector2(-halfX + m_symbol.ObtuseCornerRadius, halfY), obtuseRadius);

            return (points, arcs);
        }
    }

}
