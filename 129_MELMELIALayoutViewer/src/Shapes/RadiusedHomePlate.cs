/*
 * Builds geometry for radiused home plate pads: a rectangle whose two left corners are rounded by
 * CornerRadius and whose right end is a curved point of depth Relief. RadiusedHomePlateFactory
 * computes points and arcs in GetSegments, using CreateArc from HomePlateFactoryBase.
 * BuildGeometry then walks them as one closed, filled figure. The pad shape rotates that figure by
 * the pad orientation about the pad centre.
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
    internal class RadiusedHomePlate : Shape
    {
        public RadiusedHomePlate(Factory d2dfactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.RadiusedHomePlateSymbol;

            var radiusedHomePlateFactory = new RadiusedHomePlateFactory(d2dfactory, odbSymbol, Centre);
            using (var geom = radiusedHomePlateFactory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dfactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class RadiusedHomePlateFactory : HomePlateFactoryBase
    {
        private Factory m_d2dFactory;
        private OdbSymbols.RadiusedHomePlateSymbol m_symbol;
        private Vector2 m_centre;

        public RadiusedHomePlateFactory(Factory d2dfactory, OdbSymbols.RadiusedHomePlateSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dfactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var (points, arcs) = GetSegments();
            return BuildGeometry(points, arcs);
        }

        /// <summary>
        /// Each arc starts where the previous segment ended, so this call order must stay paired
        /// with the indices filled in GetSegments. Closing the figure adds the top edge from the
        /// last arc back to points[0].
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
            sink.AddArc(arcs[3]); // Top right corner.

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return geometry;
        }

        /// <summary>
        /// For a 100 x 40 symbol with CornerRadius 5, Relief 10 and centre c, the path runs from
        /// c+(-45,-20), arcs to c+(-50,-15), lines to c+(-50,15), arcs to c+(-45,20), lines to
        /// c+(40,20), then arcs to c+(50,0) and on to c+(40,-20).
        /// </summary>
        private (Vector2[], ArcSegment[]) GetSegments()
        {
            // Generate segments.
            var points = new Vector2[5];
            var segments = new ArcSegment[8];

            // width and height hold half the symbol size, measured from the centre.
            float width = m_symbol.Size.Width / 2;
            float height = m_symbol.Size.Height / 2;
            var roundness = new Size2F(m_symbol.CornerRadius, m_symbol.CornerRadius);

            // Top left corner.
            points[0] = m_centre + new Vector2(-width + m_symbol.CornerRadius, -height);
            segments[0] = CreateArc(points[0] + new Vector2(-m_symbol.CornerRadius, m_symbol.CornerRadius), roundness);

            // Bottom left corner.
            points[1] = m_centre + new Vector2(-width, height - m_symbol.CornerRadius);
            segments[1] = CreateArc(points[1] + new Vector2(m_symbol.CornerRadius, m_symbol.CornerRadius), roundness);

            // Bottom edge.
            points[2] = m_centre + new Vector2(width - m_symbol.Relief, height);

            // Bottom right corner.
            var arcSize = new Size2F(m_symbol.Relief, height);
            // Both right arcs have radii of Relief by half the height, so together they reach from
            // the bottom edge to a tip at the centre height and back up to the top edge.
            segments[2] = CreateArc(m_centre + new Vector2(width, 0), arcSize);

            // Top right corner.
            segments[3] = CreateArc(m_centre + new Vector2(width - m_symbol.Relief, -height), arcSize);

            return (points, segments);
        }
    }
}
