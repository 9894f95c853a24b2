/*
 * Draws a rectangle centred on a point as one closed path, rounding only the corners flagged in
 * the symbol's Corners mask. The path visits the corners in a fixed order: TopRight, TopLeft,
 * BottomLeft, BottomRight, then back to the start. At a rounded corner a line stops one radius
 * short and a clockwise arc of that radius turns the corner. An unrounded corner is reached by a
 * line to the exact corner point. The donut, square-donut and thermal factories build their
 * outlines through this class.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedRectangleFactory
    {
        private RoundedRectangleSymbol m_symbol;
        private Factory m_d2dFactory;
        private Vector2 m_centre;

        public RoundedRectangleFactory(Factory d2dFactory, RoundedRectangleSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            PathGeometry path = new PathGeometry(m_d2dFactory);

            var radius = m_symbol.CornerRadius;
            var corners = m_symbol.Corners;
            var halfWidth = m_symbol.Width / 2.0f;
            var halfHeight = m_symbol.Height / 2.0f;
            // Using the same radius on both axes keeps every corner arc circular.
            var arcSize = new Size2F(m_symbol.CornerRadius, m_symbol.CornerRadius);

            ArcSegment GetArcSegment(Vector2 point) =>
                new ArcSegment()
                {
                    Point = point,
                    Size = arcSize,
                    SweepDirection = SweepDirection.Clockwise
                };

            var sink = path.Open();
            Vector2 startPoint;
            // The examples that follow use a 40×20 rectangle with radius 3 at the origin. With
            // TopRight rounded, the path starts at (20,7) on the right edge and arcs to (17,10).
            // Otherwise it starts at the corner (20,10).
            if ((corners & Corner.TopRight) != 0)
            {
                startPoint = m_centre + new Vector2(halfWidth, halfHeight - radius);
                sink.BeginFigure(startPoint, FigureBegin.Filled);
                ArcSegment arc = GetArcSegment(m_centre + new Vector2(halfWidth - radius, halfHeight));
                sink.AddArc(arc);
            }
            else
            {
                startPoint = m_centre + new Vector2(halfWidth, halfHeight);
                sink.BeginFigure(startPoint, FigureBegin.Filled);
            }

            // In the example the path runs along the +Y edge to (-17,10), then arcs to (-20,7).
            if ((corners & Corner.TopLeft) != 0)
            {
                Vector2 line1Vertice = m_centre + new Vector2(-halfWidth + radius, halfHeight);
                sink.AddLine(line1Vertice);
                ArcSegment arc = GetArcSegment(m_centre + new Vector2(-halfWidth, halfHeight - radius));
                sink.AddArc(arc);
            }
            else
            {
                Vector2 l1 = m_centre + new Vector2(-halfWidth, halfHeight);
                sink.AddLine(l1);
            }

            // In the example the path runs down the left edge to (-20,-7), then arcs to (-17,-10).
            if ((corners & Corner.BottomLeft) != 0)
            {
                Vector2 l2 = m_centre + new Vector2(-halfWidth, -halfHeight + radius);
                sink.AddLine(l2);
                ArcSegment arc = GetArcSegment(m_centre + new Vector2(-halfWidth + radius, -halfHeight));
                sink.AddArc(arc);
            }
            else
            {
                Vector2 l2 = m_centre + new Vector2(-halfWidth, -halfHeight);
                sink.AddLine(l2);
            }

            // In the example the path runs along the −Y edge to (17,-10), then arcs to (20,-7).
            if ((corners & Corner.BottomRight) != 0)
            {
                Vector2 l3 = m_centre + new Vector2(halfWidth - radius, -halfHeight);
                sink.AddLine(l3);
                ArcSegment arc = GetArcSegment(m_centre + new Vector2(halfWidth, -halfHeight + radius));
                sink.AddArc(arc);
            }
            else
            {
                Vector2 l3 = m_centre + new Vector2(halfWidth, -halfHeight);
                sink.AddLine(l3);
            }

            // Closing the figure adds the last straight run back to the start, which in the
            // example goes from (20,-7) up to (20,7).
            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return path;
        }
    }
}
