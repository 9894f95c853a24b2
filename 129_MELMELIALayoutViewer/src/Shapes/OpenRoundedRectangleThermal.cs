/*
 * Draws an open rounded rectangle thermal by copying its size, gap angle, spoke count, spoke gap,
 * line width, corner radius and corners into a RoundedRectangleThermalSymbol, building that
 * outline around the centre, and rotating it by the pad orientation.
 */
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class OpenRoundedRectangleThermal : Shape
    {
        public OpenRoundedRectangleThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as OpenRoundedRectangleThermalSymbol;
            var roundedSquareThermalSymbol = new RoundedRectangleThermalSymbol(symbol.Size, symbol.GapAngle, symbol.SpokeCount, symbol.SpokeGap, symbol.LineWidth, symbol.CornerRadius, symbol.Corners);
            var  factory = new RoundedRectangleThermalFactory(d2dFactory, roundedSquareThermalSymbol, Centre);
            using (var geometry = factory.GetGeometry())
                Geometry = Shape.Transform(d2dFactory, geometry, pad.Orientation, Centre);
        }

    }
}
