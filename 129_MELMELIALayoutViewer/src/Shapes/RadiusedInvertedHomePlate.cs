/*
 * Builds geometry for radiused inverted home plate pads: a rectangle with all four corners rounded
 * by CornerRadius and a rounded notch cut into the middle of the right edge.
 * RadiusedInvertedHomePlateFactory computes five points and eight arcs in GetSegments, using
 * CreateArc from HomePlateFactoryBase. BuildGeometry traces them as one closed, filled figure. The
 * pad shape then rotates the figure by the pad orientation about the pad centre.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using Feature = MELMELIA.Odb.Features.Feature;
using Layer = MELMELIA.Odb.Layer;
using OdbSymbols = MELMELIA.Odb.Features;
using Pad = MELMELIA.Odb.Features.Pad;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class RadiusedInvertedHomePlate : Shape
    {
        public RadiusedInvertedHomePlate(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.RadiusedInvertedHomePlateSymbol;

            var factory = new RadiusedInvertedHomePlateFactory(d2dFactory, odbSymbol, Centre);
            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class RadiusedInvertedHomePlateFactory : HomePlateFactoryBase
    {
        private readonly Factory m_d2dFactory;
        private readonly OdbSymbols.RadiusedInvertedHomePlateSymbol m_symbol;
        private readonly Vector2 m_centre;

        public RadiusedInvertedHomePlateFactory(Factory d2dFactory, OdbSymbols.RadiusedInvertedHomePlateSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var (points, arcs) = GetSegments();
            return BuildGeometry(points, arcs);
        }

        /// <summary>
        /// For a 100 x 40 symbol with CornerRadius 5, MiddleCurveSize 8 and centre c, the right
        /// side runs from c+(45,20), around the corner to c+(50,15), and up to c+(50,8). It then
        /// passes through c+(46,4), c+(42,0) and c+(46,-4) to c+(50,-8), and on to c+(50,-15) and
        /// c+(45,-20).
        /// </summary>
        private (Vector2[], ArcSegment[]) GetSegments()
        {
            // Generate segments.
            var points = new Vector2[5];
            var arcs = new ArcSegment[8];

            float width = m_symbol.Size.Width / 2;
            float height = m_symbol.Size.Height / 2;

            var outsideCurve = new Size2F(m_symbol.CornerRadius, m_symbol.CornerRadius);
            // The notch arcs have radius MiddleCurveSize / 2. The notch spans MiddleCurveSize
            // above and below the centre line and reaches MiddleCurveSize in from the right edge.
            var middleCurve = new Size2F(m_symbol.MiddleCurveSize / 2, m_symbol.MiddleCurveSize / 2);

            // Top left corner.
            points[0] = m_centre + new Vector2(-width + m_symbol.CornerRadius, -height);
            arcs[0] = CreateArc(points[0] + new Vector2(-m_symbol.CornerRadius, m_symbol.CornerRadius), outsideCurve);

            // Bottom left corner.
            points[1] = m_centre + new Vector2(-width, height - m_symbol.CornerRadius);
            arcs[1] = CreateArc(points[1] + new Vector2(m_symbol.CornerRadius, m_symbol.CornerRadius), outsideCurve);

            // Bottom right corner.
            points[2] = m_centre + new Vector2(width - m_symbol.CornerRadius, height);
            arcs[2] = CreateArc(points[2] + new Vector2(m_symbol.CornerRadius, -m_symbol.CornerRadius), outsideCurve);

            // Bottom edge.
            points[3] = m_centre + new Vector2(width, m_symbol.MiddleCurveSize);

            // Middle curve 1st quadrant.
            arcs[3] = CreateArc(points[3] + new Vector2(-m_symbol.MiddleCurveSize / 2, -m_symbol.MiddleCurveSize / 2), middleCurve);

            // Middle curve 2nd quadrant.
            arcs[4] = CreateArc(m_centre + new Vector2(width - m_symbol.MiddleCurveSize, 0), middleCurve);
            // Arcs 4 and 5 are switched to clockwise. They carry the path from (width - m/2, m/2),
            // through the deepest point (width - m, 0), to (width - m/2, -m/2), where m is
            // MiddleCurveSize. Arcs 3 and 6 join them to the straight right edge.
            arcs[4].SweepDirection = SweepDirection.Clockwise;

            // Middle curve 3rd quadrant.
            arcs[5] = CreateArc(m_centre + new Vector2(width - m_symbol.MiddleCurveSize / 2, -m_symbol.MiddleCurveSize / 2), middleCurve);
            arcs[5].SweepDirection = SweepDirection.Clockwise;

            // Middle curve 4th quadrant.
            arcs[6] = CreateArc(m_centre + new Vector2(width, -m_symbol.MiddleCurveSize), middleCurve);

            // Top edge.
            points[4] = m_centre + new Vector2(width, -height + m_symbol.CornerRadius);

            // Top right corner.
            arcs[7] = CreateArc(m_centre + new Vector2(width - m_symbol.CornerRadius, -height), outsideCurve);

            return (points, arcs);
        }

        /// <summary>
        /// Each segment starts where the previous one ended, so this order must match the indices
        /// set in GetSegments. Closing the figure draws the top edge from the last arc back to
        /// points[0].
        /// </summary>
        private Geometry BuildGeometry(Vector2[] points, ArcSegment[] arcs)
        {
            // Create the geometry.
            var geometry = new PathGeometry(m_d2dFactory);
            var sink = geometry.Open();

            // The segment order below defines the orientation of the part.
            sink.BeginFigure(points[0], FigureBegin.Filled);
            sink.AddArc(arcs[0]); // Top left corner.
            sink.AddLine(points[1]); // Left edge.
            sink.AddArc(arcs[1]); // Bottom left corner.
            sink.AddLine(points[2]); // Bottom edge.
            sink.AddArc(arcs[2]); // Bottom right corner.
            sink.AddLine(points[3]); // Middle edge
            sink.AddArc(arcs[3]); // Middle arc 1st quadrant.
            sink.AddArc(arcs[4]); // Middle arc 2nd quadrant.
            sink.AddArc(arcs[5]); // Middle arc 3rd quadrant.
            sink.AddArc(arcs[6]); // Middle arc 4th quadrant.
            sink.AddLine(points[4]); // Right edge.
            sink.AddArc(arcs[7]); // Top right corner.
            
            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return geometry;
        }
    }
}
