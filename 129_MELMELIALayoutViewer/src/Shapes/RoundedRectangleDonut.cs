/*
 * Builds a rounded-rectangle ring from two outlines. The outer outline uses the symbol's size and
 * corner radius. The inner outline is the same shape shrunk by the line width on every side. Both
 * are grouped with alternate fill, so only the band between them fills. RoundedRectangleDonut
 * orients the result for the pad, and RoundedRectangleThermalFactory reuses this factory for its
 * ring.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;
using System.Linq;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedRectangleDonut : Shape
    {
        public RoundedRectangleDonut(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory,
            Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as RoundedRectangleDonutSymbol;
            var factory = new RoundedRectangleDonutFactory(d2dFactory, symbol, Centre);

            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
    class RoundedRectangleDonutFactory
    {
        private Factory m_d2dFactory;
        private Vector2 m_centre;
        private RoundedRectangleDonutSymbol m_symbol;

        public RoundedRectangleDonutFactory(Factory d2dFactory, RoundedRectangleDonutSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var size = new System.Drawing.SizeF(m_symbol.Width, m_symbol.Height);
            var outerSymbol = new RoundedRectangleSymbol(size, m_symbol.CornerRadius, m_symbol.Corners);
            var outerFactory = new RoundedRectangleFactory(m_d2dFactory, outerSymbol, m_centre);

            // The inner corner shrinks by the line width and is clamped at zero. For example,
            // radius 3 with line width 5 gives square inner corners.
            float innerCornerRadius = Math.Max(0.0f, m_symbol.CornerRadius - m_symbol.LineWidth);
            // For example, a 40×20 symbol with line width 4 gives a 32×12 inner outline.
            float innerSize = m_symbol.Width - (m_symbol.LineWidth * 2);
            float innerHeight = m_symbol.Height - (m_symbol.LineWidth * 2);
            var innerSymbol = new RoundedRectangleSymbol(new System.Drawing.SizeF(innerSize, innerHeight),
                innerCornerRadius, m_symbol.Corners);
            var innerFactory = new RoundedRectangleFactory(m_d2dFactory, innerSymbol, m_centre);

            // With alternate fill, points inside both outlines count twice and stay empty.
            return new GeometryGroup(m_d2dFactory, FillMode.Alternate, new[] { outerFactory.GetGeometry(),
                innerFactory.GetGeometry() });
        }
    }
}
