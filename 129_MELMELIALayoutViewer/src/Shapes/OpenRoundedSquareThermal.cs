/*
 * Draws an open rounded square thermal by copying its fields into a RoundedSquareThermalSymbol and
 * wrapping it in a new pad, as that factory reads its symbol from a pad. The outline is then
 * rotated by the pad orientation about the centre.
 */
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class OpenRoundedSquareThermal : Shape
    {
        public OpenRoundedSquareThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) 
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as OpenRoundedSquareThermalSymbol;
            var roundedSquareThermalSymbol = new RoundedSquareThermalSymbol(symbol.OuterSize, symbol.InnerSize, symbol.GapAngle, symbol.SpokeCount, symbol.SpokeGap, symbol.CornerRadius,symbol.Corners);
            var newPad = new Pad(roundedSquareThermalSymbol, pad.Orientation, pad.Centre, pad.Polarity);
            var factory = new RoundedSquareThermalFactory(d2dFactory, newPad, Centre);
            using (var geometry = factory.GetGeometry())
                Geometry = Shape.Transform(d2dFactory, geometry, pad.Orientation, Centre);
        }
    }
}
