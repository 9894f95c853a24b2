/*
 * Turns a line segment into a filled outline by drawing an open one-segment path and widening it
 * with the stroke style and width that StrokeStyleFactory returns for the line's symbol. Lines
 * come either from a Line feature or from two points with a width and LineStyle, and LineShape
 * wraps the result for a Line feature.
 */
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;
using Line = MELMELIA.Odb.Features.Line;
using Vector2 = SharpDX.Vector2;

namespace MELMELIA.LayoutViewer.Shapes
{
    class LineGeometryFactory
    {
        private readonly Factory m_d2dFactory;
        private readonly StrokeStyleFactory m_strokeStyleFactory;
        private readonly bool m_adjustRoundedEnds;

        public LineGeometryFactory(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, bool adjustRoundedEnds = false)
        {
            m_adjustRoundedEnds = adjustRoundedEnds;
            m_d2dFactory = d2dFactory;
            m_strokeStyleFactory = strokeStyleFactory;
        }

        public Geometry GetGeometry(Line line)
        {
            var start = new Vector2(line.Start.X, line.Start.Y);
            var end = new Vector2(line.End.X, line.End.Y);
            ISymbol symbol = line.Symbol;
            return GetGeometry(start, end, symbol);
        }

        /// <summary>
        /// LineStyle.Round maps to an EllipseSymbol of the given width and every other style to a
        /// RectangleSymbol, before sharing the common path-building code.
        /// </summary>
        public Geometry GetGeometry(Vector2 start, Vector2 end,
                                    float width, LineStyle lineStyle)
        {
            ISymbol symbol;
            if (lineStyle == LineStyle.Round)
            {
                symbol = new EllipseSymbol(width);
            }
            else
            {
                symbol = new RectangleSymbol(width);
            }

            return GetGeometry(start, end, symbol);
        }

        private Geometry GetGeometry(Vector2 start, Vector2 end, ISymbol symbol)
        {
            var lineGeometry = new PathGeometry(m_d2dFactory);
            using (var path = new PathGeometry(m_d2dFactory))
            {
                // Only when the flag is set, the symbol is an ellipse and the endpoints differ are
                // both ends pulled inward along the line by half the ellipse's DiameterX.
                if (symbol is EllipseSymbol ellipse && m_adjustRoundedEnds && start != end)
                {
                    // A vertical line divides by zero, giving infinity, and Atan then returns π/2,
                    // so only Y is shortened. A zero-length line is left unadjusted.
                    var theta = System.Math.Atan(System.Math.Abs(end.Y - start.Y) / System.Math.Abs(end.X - start.X));
                    // Example: start (0, 0), end (3, 4), DiameterX 2 gives theta ≈ 0.927, xLength
                    // 0.6, yLength 0.8, so the segment becomes (0.6, 0.8) to (2.4, 3.2).
                    var xLength = ellipse.DiameterX / 2 * (float)System.Math.Cos(theta);
                    var yLength = ellipse.DiameterX / 2 * (float)System.Math.Sin(theta);
                    
                    // The direction tests move each endpoint toward the other; for a horizontal
                    // line yLength is 0, so the else branch leaves Y unchanged.
                    if (end.Y > start.Y)
                    {
                        start.Y = start.Y + yLength;
                        end.Y = end.Y - yLength;
                    }
                    else
                    {
                        start.Y = start.Y - yLength;
                        end.Y = end.Y + yLength;
                    }

                    if (end.X > start.X)
                    {
                        start.X = start.X + xLength;
                        end.X = end.X - xLength;
                    }
                    else
                    {
                        start.X = start.X - xLength;
                        end.X = end.X + xLength;
                    }
                }
                var sink = path.Open();
                sink.BeginFigure(start, FigureBegin.Filled);
                sink.AddLine(end);
                sink.EndFigure(FigureEnd.Open);
                sink.Close();
                sink = lineGeometry.Open();
                (StrokeStyle strokeStyle, float width) = m_strokeStyleFactory.GetLineStyle(symbol);
                // Widening with flattening tolerance 0.25 writes the outline into lineGeometry's
                // sink; the open centre path is disposed when the using block ends and only the
                // widened geometry is returned to the caller.
                path.Widen(width, strokeStyle, 0.25f, sink);
                sink.Close();
            }
            return lineGeometry;
        }
    }

    class LineShape : Shape
    {
        public LineShape(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Line line, bool adjustRoundedEnds = false)
            : base(line)
        {
            var geometryFactory = new LineGeometryFactory(d2dFactory, strokeStyleFactory, adjustRoundedEnds);
            Geometry = geometryFactory.GetGeometry(line);
        }
    }
}
