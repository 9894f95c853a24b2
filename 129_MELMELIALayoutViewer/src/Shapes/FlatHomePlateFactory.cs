/*
 * Outlines a flat home plate: a Size rectangle around m_centre with both left corners rounded by
 * ObtuseCornerRadius. Both right corners are cut off by CutSize, and each cut has an
 * AcuteCornerRadius arc meeting the right edge. GetSegments computes points and arcs, and
 * BuildGeometry joins them by fixed indices, so the two methods must stay in step.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class FlatHomePlateFactory : HomePlateFactoryBase
    {
        private readonly Factory m_d2dFactory;
        private readonly FlatHomePlateSymbol m_symbol;
        private readonly Vector2 m_centre;

        public FlatHomePlateFactory(Factory d2dFactory, FlatHomePlateSymbol symbol, Vector2 centre)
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

            sink.AddLine(points[0]);
            sink.AddArc(arcs[0]);

            sink.AddLine(points[1]);
            sink.AddArc(arcs[1]);

            sink.AddLine(points[2]);
            sink.AddLine(points[3]);
            sink.AddArc(arcs[2]);

            sink.AddLine(points[4]);
            sink.AddArc(arcs[3]);

            sink.AddLine(points[5]);

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return geometry;
        }

        private (Vector2[], ArcSegment[]) GetSegments()
        {
            var points = new Vector2[6];
            var arcs = new ArcSegment[4];

            float halfWidth = m_symbol.Size.Width / 2f;
            float halfHeight = m_symbol.Size.Height / 2f;

            var acute = new Size2F(m_symbol.AcuteCornerRadius, m_symbol.AcuteCornerRadius);
            var obtuse = new Size2F(m_symbol.ObtuseCornerRadius, m_symbol.ObtuseCornerRadius);

            // Each obtuse arc starts one radius from a left corner and ends one radius along the
            // adjacent edge.
            points[0] = m_centre + new Vector2(-halfWidth + m_symbol.ObtuseCornerRadius, -halfHeight);
            arcs[0] = CreateArc(m_centre + new Vector2(-halfWidth, -halfHeight + m_symbol.ObtuseCornerRadius), obtuse);

            points[1] = m_centre + new Vector2(-halfWidth, halfHeight - m_symbol.ObtuseCornerRadius);
            arcs[1] = CreateArc(m_centre + new Vector2(-halfWidth + m_symbol.ObtuseCornerRadius, halfHeight), obtuse);

            // For example, Size 10×6 and CutSize 3×2 about the origin put the +Y cut between (2,
            // 3) on the +Y edge and (5, 1) on the right edge.
            points[2] = m_centre + new Vector2(halfWidth - m_symbol.CutSize.Width, halfHeight);
            // points[3], found by adding GetArcOffset's result to points[2], is where the straight
            // part of the cut ends and the acute arc to the right edge begins.
            var offset = GetArcOffset(m_symbol.CutSize.Height, m_symbol.CutSize.Width, m_symbol.AcuteCornerRadius);
            points[3] = points[2] + offset;
            arcs[2] = CreateArc(m_centre + new Vector2(halfWidth, halfHeight - m_symbol.CutSize.Height), acute);

            points[4] = m_centre + new Vector2(halfWidth, -halfHeight + m_symbol.CutSize.Height);
            points[5] = m_centre + new Vector2(halfWidth - m_symbol.CutSize.Width, -halfHeight);
            // The -Y cut reuses the offset with Y negated to mirror the +Y cut. It is traced the
            // other way: first the arc from the right edge, then the line to points[5], and
            // closing the figure draws the -Y edge.
            arcs[3] = CreateArc(points[5] + new Vector2(offset.X, -offset.Y), acute);

            return (points, arcs);
        }
    }
}
