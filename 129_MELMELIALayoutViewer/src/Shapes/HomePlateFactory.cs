/*
 * Outlines a pointed home plate. Its left corners are rounded by ObtuseCornerRadius, and its right
 * end narrows from CutSize short of the right edge to a tip at (halfWidth, 0), rounded by
 * AcuteCornerRadius. GetSegments computes five points and four arcs, and BuildGeometry traces them
 * as one closed figure starting on the +Y edge. Closing the figure draws the +Y edge back to
 * points[0].
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class HomePlateFactory : HomePlateFactoryBase
    {
        private readonly Factory m_d2dFactory;
        private readonly HomePlateSymbol m_symbol;
        private readonly Vector2 m_centre;

        public HomePlateFactory(Factory d2dFactory, HomePlateSymbol symbol, Vector2 centre)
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

        private Geometry BuildGeometry(Vector2[] points, ArcSegment[] arcs)
        {
            var geometry = new PathGeometry(m_d2dFactory);
            var sink = geometry.Open();

            sink.BeginFigure(points[0], FigureBegin.Filled);

            sink.AddLine(points[1]);
            // Two acute arcs meet at the tip: one arrives from the +Y side and the other leaves
            // toward the -Y side.
            sink.AddArc(arcs[0]);
            sink.AddArc(arcs[1]);

            sink.AddLine(points[2]);
            sink.AddLine(points[3]);
            sink.AddArc(arcs[2]);

            sink.AddLine(points[4]);
            sink.AddArc(arcs[3]);

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return geometry;
        }

        private (Vector2[], ArcSegment[]) GetSegments()
        {
            var points = new Vector2[5];
            var arcs = new ArcSegment[4];

            float halfWidth = m_symbol.Size.Width / 2f;
            float halfHeight = m_symbol.Size.Height / 2f;

            var acute = new Size2F(m_symbol.AcuteCornerRadius, m_symbol.AcuteCornerRadius);
            var obtuse = new Size2F(m_symbol.ObtuseCornerRadius, m_symbol.ObtuseCornerRadius);

            // For example, Size 10×6 and CutSize 3 about the origin run the sloped sides from (2,
            // 3) and (2, -3) to the tip at (5, 0).
            points[0] = m_centre + new Vector2(halfWidth - m_symbol.CutSize, halfHeight);
            // The offset comes from the half height and CutSize, which are the legs of each sloped
            // side. It is mirrored in Y for the -Y side.
            var offset = GetArcOffset(halfHeight, m_symbol.CutSize, m_symbol.AcuteCornerRadius);
            points[1] = m_centre + new Vector2(halfWidth - m_symbol.CutSize, halfHeight) + offset;
            arcs[0] = CreateArc(m_centre + new Vector2(halfWidth, 0), acute);


            arcs[1] = CreateArc(m_centre + new Vector2(halfWidth - m_symbol.CutSize, -halfHeight) + new Vector2(offset.X, -offset.Y), acute);
            points[2] = m_centre + new Vector2(halfWidth - m_symbol.CutSize, -halfHeight);

            // After the -Y edge, each obtuse arc rounds a left corner, starting and ending one
            // radius from it.
            points[3] = m_centre + new Vector2(-halfWidth + m_symbol.ObtuseCornerRadius, -halfHeight);
            arcs[2] = CreateArc(m_centre + new Vector2(-halfWidth, -halfHeight + m_symbol.ObtuseCornerRadius), obtuse);

            points[4] = m_centre + new Vector2(-halfWidth, halfHeight - m_symbol.ObtuseCornerRadius);
            arcs[3] = CreateArc(m_centre + new Vector2(-halfWidth + m_symbol.ObtuseCornerRadius, halfHeight), obtuse);

            return (points, arcs);
        }
    }
}
