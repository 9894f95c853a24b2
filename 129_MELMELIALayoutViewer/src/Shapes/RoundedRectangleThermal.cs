/*
 * Builds a rounded-rectangle thermal from two geometries. The first is a rounded-rectangle ring
 * with the symbol's size, line width, corner radius and corners, made by
 * RoundedRectangleDonutFactory. The second is a set of spokes from SpokeGeometryFactory, sized to
 * the full symbol. ExcludeGeometry, inherited from GeometryFactory, combines the spokes with the
 * ring. RoundedRectangleThermal then orients the result for the pad and disposes the intermediate
 * geometry.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedRectangleThermal : Shape
    {
        public RoundedRectangleThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as RoundedRectangleThermalSymbol;
            var factory = new RoundedRectangleThermalFactory(d2dFactory, symbol, Centre);
            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }

    class RoundedRectangleThermalFactory : GeometryFactory
    {
        private Factory m_d2dFactory;
        private Vector2 m_centre;
        private RoundedRectangleThermalSymbol m_symbol;

        public RoundedRectangleThermalFactory(Factory d2dFactory,
            RoundedRectangleThermalSymbol symbol, Vector2 centre) : base (d2dFactory)
        {
            m_d2dFactory = d2dFactory;
            m_centre = centre;
            m_symbol = symbol;
        }
        public Geometry GetGeometry()
        {
            var donutsymbol = new RoundedRectangleDonutSymbol(m_symbol.Size,
                m_symbol.LineWidth, m_symbol.CornerRadius, m_symbol.Corners);
            var factory = new RoundedRectangleDonutFactory(m_d2dFactory, donutsymbol, m_centre);
            var excludeGeometry = factory.GetGeometry();
            // SpokeCount, GapAngle and SpokeGap pass straight through, and the spokes span the
            // full outer width and height.
            var spokeFactory = new SpokeGeometryFactory(m_d2dFactory, m_symbol.SpokeCount,
                m_symbol.GapAngle, m_symbol.SpokeGap, new Size2F(m_symbol.Size.Width, m_symbol.Size.Height),
                m_centre, false);
            var includeGeometry = spokeFactory.GetGeometry();
            // The spokes go first and the ring second, the same order the other thermal factories
            // use.
            return ExcludeGeometry(includeGeometry, excludeGeometry);
        }
    }
}
