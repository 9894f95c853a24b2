/*
 * Turns an ODB arc feature into an open, unfilled Direct2D path that is stroked with the style
 * chosen for its symbol. Each arc becomes one Direct2D ArcSegment. An arc whose start equals its
 * end becomes a full circle, built from two half-circle segments that pass through the point
 * opposite the start. GetArcSegment maps the ODB direction, and the side of the chord the centre
 * lies on, to Direct2D's sweep direction and large/small flag. It takes the radius from the
 * centre-to-end distance. GetArcSegments offers the same segment building to other code as a list.
 */
using System.Collections.Generic;
using System.Drawing;
using MELMELIA.Odb.Features;
using SharpDxVector2 = SharpDX.Vector2;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Arc : Shape
    {
        public Arc(StrokeStyleFactory strokeFactory, SharpDX.Direct2D1.Factory factory, Odb.Features.Arc arc) : base(arc, arc.Centre, strokeFactory)
        {
            Fill = false;
            (StrokeStyle, Width) = StrokeStyleFactory.GetLineStyle(arc.Symbol);
            var geometry = new SharpDX.Direct2D1.PathGeometry(factory);
            var sink = geometry.Open();
            var startPoint = new SharpDxVector2(arc.Start.X, arc.Start.Y);
            sink.BeginFigure(startPoint, SharpDX.Direct2D1.FigureBegin.Hollow);
            if (arc.Start == arc.End)
            {
                //ODB++ represents a circular symbol with an Arc storing an identical start and end point.
                //Rather than transform direction in each segment method, I simply change the point to a
                //different one on the circle, and add two semi-circles to create the full circle.
                var diffX = arc.Start.X - arc.Centre.X;
                var diffY = arc.Start.Y - arc.Centre.Y;
                // The opposite point is the start reflected through the centre: start (3,1) and
                // centre (1,1) give (-1,1).
                PointF differentPoint = new PointF(arc.Centre.X - diffX, arc.Centre.Y - diffY);
                var segment = GetArcSegment(arc.Start, differentPoint, arc.Centre, arc.Direction);
                sink.AddArc(segment);
                segment = GetArcSegment(differentPoint, arc.Start, arc.Centre, arc.Direction);
                sink.AddArc(segment);
            }
            else
            {
                var segment = GetArcSegment(arc.Start, arc.End, arc.Centre, arc.Direction);
                sink.AddArc(segment);
            }
            // FigureEnd.Open adds no closing chord, so only the arc itself is stroked.
            sink.EndFigure(SharpDX.Direct2D1.FigureEnd.Open);
            sink.Close();
            this.Geometry = geometry;
        }

        private static SharpDX.Direct2D1.ArcSegment GetArcSegment(PointF startPoint, PointF endPoint, PointF centrePoint, CurveType curveType)
        {
            SharpDX.Direct2D1.ArcSegment arcSegment = new SharpDX.Direct2D1.ArcSegment();
            arcSegment.Point = new SharpDxVector2(endPoint.X, endPoint.Y);
            bool IsLeft()
            {
                // This is the 2D cross product of the start→end chord with start→centre. Positive
                // means the centre lies to the left of the chord; zero means it lies on the chord,
                // as it does for both half-circles.
                var centrePointIsLeft = (endPoint.X - startPoint.X) * (centrePoint.Y - startPoint.Y) - (endPoint.Y - startPoint.Y) * (centrePoint.X - startPoint.X);
                return centrePointIsLeft > 0;
            }
            // Example: start (1,0), end (0,1) and centre (0,0) give (−1)(0) − (1)(−1) = 1, so
            // IsLeft is true and a clockwise arc gets ArcSize.Large.
            if (curveType == CurveType.Clockwise)
            {
                arcSegment.SweepDirection = SharpDX.Direct2D1.SweepDirection.CounterClockwise;
                arcSegment.ArcSize = IsLeft() ? SharpDX.Direct2D1.ArcSize.Large : SharpDX.Direct2D1.ArcSize.Small;
            }
            else
            {
                arcSegment.SweepDirection = SharpDX.Direct2D1.SweepDirection.Clockwise;
                arcSegment.ArcSize = IsLeft() ? SharpDX.Direct2D1.ArcSize.Small : SharpDX.Direct2D1.ArcSize.Large;
            }
            var centre = new SharpDxVector2(centrePoint.X, centrePoint.Y);
            // The radius is measured to the end point only, so start and end are taken to lie on
            // the same circle.
            var size = SharpDxVector2.Distance(centre, arcSegment.Point);
            arcSegment.Size = new SharpDX.Size2F(size, size);
            return arcSegment;
        }

        public static List<SharpDX.Direct2D1.ArcSegment> GetArcSegments(PointF startPoint, PointF endPoint, PointF centrePoint, CurveType curveType)
        {
            var arcSegments = new List<SharpDX.Direct2D1.ArcSegment>();
            var isFullCircle = endPoint == startPoint;
            if (!isFullCircle)
            {
                arcSegments.Add(Arc.GetArcSegment(startPoint, endPoint, centrePoint, curveType));
            }
            else
            {
                var vectorStart = new SharpDxVector2(startPoint.X, startPoint.Y);
                var vectorCentre = new SharpDxVector2(centrePoint.X, centrePoint.Y);
                // start + 2·(centre − start) is the point opposite the start. Both halves are
                // built as Clockwise whatever curveType is passed.
                var directionVector = vectorStart + 2 * (vectorCentre - vectorStart);
                endPoint = new PointF(directionVector.X, directionVector.Y);
                arcSegments.Add(Arc.GetArcSegment(startPoint, endPoint, centrePoint, CurveType.Clockwise));
                arcSegments.Add(Arc.GetArcSegment(endPoint, startPoint, centrePoint, CurveType.Clockwise));
            }

            return arcSegments;
        }
    }
}
