/*
 * Builds a rounded-rectangle pad by drawing the symbol with RoundedRectangleFactory at the pad
 * centre and then turning it to the pad's orientation with Transform. The untransformed geometry
 * is disposed once Transform returns.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedRectangle : Shape
    {
        public RoundedRectangle(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory,
            Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as RoundedRectangleSymbol;
            var factory = new RoundedRectangleFactory(d2dFactory, symbol, Centre);

            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
}
