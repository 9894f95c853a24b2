/*
 * Builds a moire target: concentric rings plus a cross of two lines that are Diameter long and
 * LineWidth thick, unioned into one geometry and rotated by the symbol's LineAngle about the
 * centre. Moire then applies the pad orientation on top. Rings come from RoundDonutFactory and
 * lines from LineGeometryFactory, and the union and rotation happen in MoireFactory.GetGeometry.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System.Collections.Generic;
using System.Drawing;
using MELMELIA.Odb;
using MELMELIA.Odb.Features;
using Line = MELMELIA.Odb.Features.Line;
using Orientation = MELMELIA.Odb.Features.Orientation;

namespace MELMELIA.LayoutViewer.Shapes
{
    class Moire : Shape
    {
        public Moire(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as MoireSymbol;
            var geometryFactory = new MoireFactory(d2dFactory, strokeStyleFactory, symbol, Centre);
            using (var geometry = geometryFactory.GetGeometry())
                Geometry = Shape.Transform(d2dFactory, geometry, pad.Orientation, Centre);

        }

    }

    class MoireFactory
    {
        private readonly Factory m_d2dFactory;
        private readonly StrokeStyleFactory m_strokeStyleFactory;
        private readonly MoireSymbol m_symbol;
        private readonly Vector2 m_centre;

        public MoireFactory(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, MoireSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_strokeStyleFactory = strokeStyleFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public SharpDX.Direct2D1.Geometry GetGeometry()
        {
            using (var verticalLine = GetVerticalLineGeometry())
            using (var horizontalLine = GetHorizontalLineGeometry())
            using (var donutPath = GetDonutPath())
            {
                // The two lines are unioned into a cross first, then the rings are merged in;
                // complete is disposed after the rotation and only the rotated geometry is
                // returned.
                var cross = CombineGeometry(verticalLine, horizontalLine);
                var complete = CombineGeometry(donutPath, cross);
                var orientation = new Orientation(m_symbol.LineAngle, false);
                var transformed = Shape.Transform(m_d2dFactory, complete, orientation, m_centre);

                complete.Dispose();
                return transformed;
            }
        }

        private PathGeometry GetDonutPath()
        {
            var path = new PathGeometry(m_d2dFactory);
            var sink = path.Open();
            var donuts = GetDonuts();
            foreach (var item in donuts)
            {
                // Each donut is expected to be a PathGeometry so it can stream its figures into
                // the shared sink; any other type gives null here.
                var donut = item as PathGeometry;
                donut.Stream(sink);
            }
            sink.Close();
            return path;
        }

        private List<SharpDX.Direct2D1.Geometry> GetDonuts()
        {
            var donuts = new List<SharpDX.Direct2D1.Geometry>();

            // A RingCount of zero skips the loop and leaves an empty ring path.
            for (int i = 0; i < m_symbol.RingCount; i++)
            {
                // Ring i starts after i+1 gaps and i ring widths from the centre. Example: RingGap
                // 1, RingWidth 0.5: ring 0 has diameters 2 to 3 and ring 1 has 5 to 6.
                var innerDiameter = (m_symbol.RingGap * (i + 1) + (m_symbol.RingWidth * i)) * 2;
                var outerDiameter = innerDiameter + (m_symbol.RingWidth * 2);

                var roundDonutSymbol = new RoundDonutSymbol(outerDiameter, innerDiameter);
                var factory = new RoundDonutFactory(m_d2dFactory, roundDonutSymbol, m_centre);
                donuts.Add(factory.GetGeometry());
            }
            return donuts;
        }

        private SharpDX.Direct2D1.Geometry GetHorizontalLineGeometry()
        {
            var start = new PointF(m_centre.X - m_symbol.Diameter / 2, m_centre.Y);
            var end = new PointF(m_centre.X + m_symbol.Diameter / 2, m_centre.Y);
            return GetLineGeometry(start, end);
        }

        private SharpDX.Direct2D1.Geometry GetVerticalLineGeometry()
        {
            var start = new PointF(m_centre.X, m_centre.Y + m_symbol.Diameter / 2);
            var end = new PointF(m_centre.X, m_centre.Y - m_symbol.Diameter / 2);
            return GetLineGeometry(start, end);
        }

        private SharpDX.Direct2D1.Geometry GetLineGeometry(PointF start, PointF end)
        {
            var symbol = new RectangleSymbol(m_symbol.LineWidth);
            // A RectangleSymbol with default orientation, positive polarity and no rounded-end
            // adjustment gives the cross arms plain widened lines spanning Diameter/2 each side of
            // the centre.
            var line = new Line(symbol, new Orientation(), start, end, Polarity.Positive);
            var factory = new LineGeometryFactory(m_d2dFactory, m_strokeStyleFactory);
            return factory.GetGeometry(line);
        }

        /// <summary>
        /// Writes the union of the two geometries into a new PathGeometry owned by the caller;
        /// neither input is disposed here.
        /// </summary>
        public SharpDX.Direct2D1.Geometry CombineGeometry(SharpDX.Direct2D1.Geometry addition, SharpDX.Direct2D1.Geometry target)
        {
            var path = new PathGeometry(m_d2dFactory);
            var sink = path.Open();
            target.Combine(addition, CombineMode.Union, sink);
            sink.Close();
            return path;
        }
    }
}
