/*
 * Draws an oblong thermal by converting its symbol to another thermal type and reusing that type's
 * factory. A Round CornerType becomes an OvalThermalSymbol, while any other corner type becomes a
 * Normal RectangleThermalSymbol. Size, gap angle, spoke count, spoke gap and line width are passed
 * through in both cases. OblongThermal then rotates the result by the pad orientation about the
 * centre and disposes the untransformed geometry.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class OblongThermal : Shape
    {
        public OblongThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) 
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            var factory = new OblongThermalFactory(d2dFactory, pad, Centre);
            using (var geometry = factory.GetGeometry())
                Geometry = Shape.Transform(d2dFactory, geometry, pad.Orientation, Centre);
        }
    }

    class OblongThermalFactory
    {
        Factory m_d2dFactory;
        Pad m_pad;
        OblongThermalSymbol m_oblongThermalSymbol;
        Vector2 m_centre;

        public OblongThermalFactory(Factory d2dFactory, Pad pad, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_pad = pad;
            // The pad's symbol must be an OblongThermalSymbol; otherwise this field is null and
            // GetGeometry throws.
            m_oblongThermalSymbol = pad.Symbol as OblongThermalSymbol;
            m_centre = centre;
        }

        public SharpDX.Direct2D1.Geometry GetGeometry()
        {
            if (m_oblongThermalSymbol.CornerType == LineStyle.Round)
            {
                return GetRoundedGeometry();
            }
            return GetSquareGeometry();
        }

        private SharpDX.Direct2D1.Geometry GetSquareGeometry()
        {
            RectangleThermalSymbol symbol = new RectangleThermalSymbol(RectangleThermalSymbol.SymbolType.Normal,m_oblongThermalSymbol.Size, m_oblongThermalSymbol.GapAngle, m_oblongThermalSymbol.SpokeCount, m_oblongThermalSymbol.SpokeGap, m_oblongThermalSymbol.LineWidth);
            RectangularThermalNormalFactory factory = new RectangularThermalNormalFactory(m_d2dFactory,symbol,m_centre);
            return factory.GetGeometry();
        }

        private SharpDX.Direct2D1.Geometry GetRoundedGeometry()
        {
            OvalThermalSymbol ovalThermalSymbol = new OvalThermalSymbol(m_oblongThermalSymbol.Size, m_oblongThermalSymbol.GapAngle, m_oblongThermalSymbol.SpokeCount, m_oblongThermalSymbol.SpokeGap, m_oblongThermalSymbol.LineWidth);
            OvalThermalFactory factory = new OvalThermalFactory(m_d2dFactory, ovalThermalSymbol, m_centre);
            return factory.GetGeometry();
        }
    }
}
