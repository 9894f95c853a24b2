/*
 * Builds the filled outline of a butterfly pad from two arcs of radius Diameter/2, then transforms
 * it by the pad's orientation around its centre. The path starts r to the right of the centre and
 * arcs to the point r below it. A straight line then runs through the centre to the point r above
 * it, and a second arc, swept the other way, ends r to the left. Closing the figure runs back
 * through the centre to the start.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Butterfly : Shape
    {
        const float rotationAngle = (float)MathUtil.PiOverFour;
        public Butterfly(Factory d2dFactory, StrokeStyleFactory strokeFactory, Pad pad) : base(pad, pad.Centre, strokeFactory)
        {
            this.Geometry = GetGeometry(d2dFactory, pad, this.Centre);
        }

        private static Geometry GetGeometry(Factory factory, Pad pad, Vector2 centre)
        {
            // Expects a ButterflySymbol; any other symbol makes the cast yield null, and the
            // Diameter read then throws.
            var symbol = pad.Symbol as ButterflySymbol;
            var radius = symbol.Diameter / 2;
            var size = new Size2F(radius, radius);
            using (var geometry = new PathGeometry(factory))
            {
                var sink = geometry.Open();
                var startPoint = new Vector2(centre.X + radius, centre.Y);
                sink.BeginFigure(startPoint, FigureBegin.Filled);
                var squareCentre = new Vector2(centre.X, centre.Y - radius);
                var segment = GetArcSegment(size, squareCentre, SweepDirection.CounterClockwise);
                sink.AddArc(segment);
                var midPoint = new Vector2(centre.X, centre.Y + radius);
                sink.AddLine(midPoint);
                var circleCentre = new Vector2(centre.X - radius, centre.Y);
                segment = GetArcSegment(size, circleCentre, SweepDirection.Clockwise);
                sink.AddArc(segment);
                sink.EndFigure(FigureEnd.Closed);
                sink.Close();
                return Transform(factory, geometry, pad.Orientation, centre);
            }
        }
        /// <summary>
        /// Size (r, r) makes each arc circular, and ArcSize.Small keeps it to the shorter 90° way
        /// between its two end points.
        /// </summary>
        private static ArcSegment GetArcSegment(Size2F size, Vector2 endPoint, SweepDirection sweepDirection)
        {
            var segment = new ArcSegment();
            segment.Point = endPoint;
            segment.Size = size;
            segment.RotationAngle = rotationAngle;
            segment.SweepDirection = sweepDirection;
            segment.ArcSize = ArcSize.Small;
            return segment;
        }
    }
}
