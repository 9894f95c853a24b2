/*
 * Builds a rounded-square thermal by combining spokes with a rounded-square ring. The ring is
 * built from a RoundedSquareDonutSymbol with Corner.All, so all four of its corners are rounded.
 * The spokes span OuterSize in both directions. The factory reads the symbol from the pad itself,
 * and the shape orients the result and disposes the intermediate geometry.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System.Linq;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedSquareThermal : Shape
    {
        public RoundedSquareThermal(Factory d2dfactory, StrokeStyleFactory strokeStyleFactory,
            Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var factory = new RoundedSquareThermalFactory(d2dfactory, pad, Centre);

            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dfactory, geometry, pad.Orientation, Centre);
            }
        }
    }
    class RoundedSquareThermalFactory : GeometryFactory
    {
        private RoundedSquareThermalSymbol m_symbol;
        private Factory m_d2dFactory;
        private Vector2 m_centre;

        public RoundedSquareThermalFactory(Factory d2dFactory, Pad pad, Vector2 centre) : base(d2dFactory)
        {
            // A pad whose symbol is not a RoundedSquareThermalSymbol leaves m_symbol null, so
            // GetGeometry fails on its first member access.
            m_symbol = pad.Symbol as RoundedSquareThermalSymbol;
            m_d2dFactory = d2dFactory;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var excludeSymbol = new RoundedSquareDonutSymbol(m_symbol.OuterSize, m_symbol.InnerSize, m_symbol.CornerRadius, Corner.All);
            var excludeFactory = new RoundedSquareDonutFactory(m_d2dFactory, excludeSymbol, m_centre);
            var excludeGeometry = excludeFactory.GetGeometry();
            var includeFactory = new SpokeGeometryFactory(
                m_d2dFactory,
                m_symbol.SpokeCount,
                m_symbol.GapAngle,
                m_symbol.SpokeGap,
                new Size2F(m_symbol.OuterSize, m_symbol.OuterSize),
                m_centre,
                false);
            var includeGeometry = includeFactory.GetGeometry();

            // The spokes go first and the ring second, as in the rectangle thermal.
            return ExcludeGeometry(includeGeometry, excludeGeometry);
        }
    }
}
