/*
 * Builds geometry for oval thermal pads. OvalThermal reads the pad's OvalThermalSymbol.
 * OvalThermalFactory pairs an oval donut ring of the symbol's size and line width with a spoke
 * layout from SpokeGeometryFactory that covers the full oval size. The combined result is rotated
 * by the pad orientation about the pad centre, and the unrotated copy is disposed.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using Feature = MELMELIA.Odb.Features.Feature;
using Layer = MELMELIA.Odb.Layer;
using OdbSymbols = MELMELIA.Odb.Features;
using Pad = MELMELIA.Odb.Features.Pad;
using Math = System.Math;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class OvalThermal : Shape
    {
        public OvalThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.OvalThermalSymbol;

            var factory = new OvalThermalFactory(d2dFactory, odbSymbol, Centre);
            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class OvalThermalFactory : GeometryFactory
    {
        private Factory m_d2dFactory;
        private OdbSymbols.OvalThermalSymbol m_symbol;
        private Vector2 m_centre;

        public OvalThermalFactory(Factory d2dFactory, OdbSymbols.OvalThermalSymbol symbol, Vector2 centre) : base(d2dFactory)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var donut = new OdbSymbols.OvalDonutSymbol(m_symbol.Size, m_symbol.LineWidth);
            OvalDonutFactory donutFactory = new OvalDonutFactory(m_d2dFactory, donut, m_centre);
            Geometry toExclude = donutFactory.GetGeometry();

            // The spoke area here spans the whole outer oval, with the last flag false; the open
            // corners variant uses a square and true.
            var spokeSize = new Size2F(m_symbol.Size.Width, m_symbol.Size.Height);
            var spokeFactory = new SpokeGeometryFactory(m_d2dFactory, m_symbol.SpokeCount, m_symbol.GapAngle, m_symbol.SpokeGap, spokeSize, m_centre, false);
            Geometry spokeGeometry = spokeFactory.GetGeometry();

            // Spokes go first and the donut second, as the geometry named toExclude.
            return ExcludeGeometry(spokeGeometry, toExclude);
        }
    }
}
