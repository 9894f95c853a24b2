/*
 * Builds a square thermal outline as four closed figures in one path geometry, one per side. A
 * single piece on the +X side runs from the inner half-size to the outer half-size, down the outer
 * edge and back, and the loop rotates it about the centre in 90° steps.
 */
using System;
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;
using Matrix3x2 = SharpDX.Matrix3x2;
using Vector2 = SharpDX.Vector2;

namespace MELMELIA.LayoutViewer.Shapes
{
    class LineThermalFactory
    {
        Factory m_d2dFactory;
        SquareThermalSymbol m_symbol;
        Vector2 m_centre;

        public LineThermalFactory(Factory d2dFactory, SquareThermalSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public SharpDX.Direct2D1.Geometry GetGeometry()
        {
            var path = new PathGeometry(m_d2dFactory);
            var sink = path.Open();
            var halfY = m_symbol.InnerSize / 2;
            var halfX = m_symbol.OuterSize / 2;
            var deltaD = (halfX - halfY) / 2;
            var totalGap = m_symbol.SpokeGap + (deltaD * 2);
            // deltaD is half the ring width, so each arc of radius deltaD spans the ring as a half
            // circle; yOffset is the piece's half-extent. Example: OuterSize 10, InnerSize 6,
            // SpokeGap 1 gives deltaD 1, totalGap 3, yOffset ≈ 4 − 2.121 = 1.879.
            var yOffset = (halfY + deltaD) - totalGap / (float)Math.Sqrt(2);

            var start = new Vector2(m_centre.X + halfY, m_centre.Y + yOffset);
            var line = new Vector2(m_centre.X + halfX, m_centre.Y + yOffset);
            var line2 = new Vector2(m_centre.X + halfX, m_centre.Y - yOffset);
            var end = new Vector2(m_centre.X + halfY, m_centre.Y - yOffset);

            for (int i = 0; i < 4; i++)
            {
                var transform = SharpDX.Matrix3x2.Rotation(i * (float)Math.PI / 2, m_centre);

                var arc = new ArcSegment()
                {
                    Point = Matrix3x2.TransformPoint(transform, line),
                    Size = new SharpDX.Size2F(deltaD, deltaD),
                };

                var arc2 = new ArcSegment()
                {
                    Size = new SharpDX.Size2F(deltaD, deltaD),
                    Point = Matrix3x2.TransformPoint(transform, end)
                };

                sink.BeginFigure(Matrix3x2.TransformPoint(transform, start), FigureBegin.Filled);
                sink.AddArc(arc);
                sink.AddLine(Matrix3x2.TransformPoint(transform, line2));
                sink.AddArc(arc2);
                sink.EndFigure(FigureEnd.Closed);
            }
            sink.Close();
            return path;
        }
    }
}
