/*
 * Draws an oval pad with OvalFactory around the pad centre, then rotates it by the pad orientation
 * and disposes the untransformed geometry.
 */
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class Oval : Shape
    {
        public Oval(Factory d2dfactory, StrokeStyleFactory strokeStyleFactory, Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as OvalSymbol;
            var factory = new OvalFactory(d2dfactory, symbol, Centre);
            using (var geometry = factory.GetGeometry())
                Geometry = Shape.Transform(d2dfactory, geometry, pad.Orientation, Centre);
        }
    }
}
