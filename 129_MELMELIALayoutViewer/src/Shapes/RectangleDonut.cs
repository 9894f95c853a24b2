/*
 * Builds geometry for rectangular donut pads. RectangleDonutFactory makes an outer rectangle of
 * the symbol's size and an inner one shrunk by the line width on every side, both centred on the
 * pad. It groups them with alternate fill so only the band between them is filled. RectangleDonut
 * then rotates that group by the pad orientation about the pad centre.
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
    internal class RectangleDonut : Shape
    {
        public RectangleDonut(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var factory = new RectangleDonutFactory(d2dFactory, pad.Symbol, Centre);
            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class RectangleDonutFactory
    {
        private Factory m_d2dFactory;
        private OdbSymbols.RectangleDonutSymbol m_symbol;
        private Vector2 m_centre;

        public RectangleDonutFactory(Factory d2dfactory, OdbSymbols.ISymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dfactory;
            // The symbol arrives as ISymbol and is cast with as; it must be a
            // RectangleDonutSymbol, or m_symbol is null.
            m_symbol = symbol as OdbSymbols.RectangleDonutSymbol;

            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            // Local helper that centres a rectangle of the given size on m_centre.
            RectangleF GetRectangle(Size2F size) => new RectangleF()
            {
                Left = m_centre.X - size.Width / 2,
                Top = m_centre.Y - size.Height / 2,
                Width = size.Width,
                Height = size.Height
            };

            var outerSize = new Size2F(m_symbol.Width, m_symbol.Height);
            var outerRect = GetRectangle(outerSize);

            // Width 20, height 10 and LineWidth 2 give a 16 x 6 inner rectangle whose left edge is
            // at centre X - 8.
            var innerSize = new Size2F(outerSize.Width - m_symbol.LineWidth * 2, outerSize.Height - m_symbol.LineWidth * 2);
            var innerRect = GetRectangle(innerSize);

            var geometries = new Geometry[2];
            geometries[0] = new RectangleGeometry(m_d2dFactory, innerRect);
            geometries[1] = new RectangleGeometry(m_d2dFactory, outerRect);
            return new GeometryGroup(m_d2dFactory, FillMode.Alternate, geometries);
        }
    }
}
