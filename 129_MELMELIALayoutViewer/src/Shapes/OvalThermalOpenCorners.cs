/*
 * Builds geometry for oval thermal pads with open corners. The open symbol's fields are copied
 * into a plain OvalThermalSymbol and passed to OvalThermalFactoryOpenCornersFactory. That factory
 * uses the same oval donut as the plain thermal, with spokes laid out in a square and the last
 * SpokeGeometryFactory flag set to true. The result is rotated by the pad orientation about the
 * pad centre, and the unrotated copy is disposed.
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
    internal class OvalThermalOpenCorners : Shape
    {
        public OvalThermalOpenCorners(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var openVariant = pad.Symbol as OdbSymbols.OpenOvalThermalSymbol;

            // Converted the variant to a normal thermal as the rendering is identical.
            var normalVariant = new OdbSymbols.OvalThermalSymbol(
                openVariant.Size, openVariant.GapAngle, openVariant.SpokeCount, 
                openVariant.SpokeGap, openVariant.LineWidth);
            var factory = new OvalThermalFactoryOpenCornersFactory(d2dFactory, normalVariant, Centre);
            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class OvalThermalFactoryOpenCornersFactory : GeometryFactory
    {
        private Factory m_d2dFactory;
        private OdbSymbols.OvalThermalSymbol m_symbol;
        private Vector2 m_centre;

        public OvalThermalFactoryOpenCornersFactory(Factory d2dFactory, OdbSymbols.OvalThermalSymbol symbol, Vector2 centre) : base(d2dFactory)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            // First remove the donut.
            var donut = new OdbSymbols.OvalDonutSymbol(m_symbol.Size, m_symbol.LineWidth);
            OvalDonutFactory donutFactory = new OvalDonutFactory(m_d2dFactory, donut, m_centre);
            Geometry toExclude = donutFactory.GetGeometry();

            // Make the spoke geometry a square contained by the oval donut.
            float minDimension = Math.Min(m_symbol.Size.Height, m_symbol.Size.Width);
            // A 100 x 60 oval gives a 60 x 60 square, which fits both the oval's height and its
            // width.
            var squareSize = new Size2F(minDimension, minDimension);
            // Apart from the square size, the true flag is the only difference from the spoke
            // request made for the plain oval thermal.
            var spokeFactory = new SpokeGeometryFactory(m_d2dFactory, m_symbol.SpokeCount, m_symbol.GapAngle, m_symbol.SpokeGap, squareSize, m_centre, true);
            Geometry openSpokeGeometry = spokeFactory.GetGeometry();

            // The order matches the plain thermal: spoke geometry first, donut passed as the part
            // to exclude.
            return ExcludeGeometry(openSpokeGeometry, toExclude);
        }
    }
}
