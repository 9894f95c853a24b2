/*
 * Draws an octagon pad as a chamfered rectangle with all four corners cut by CornerSize, built
 * from a new pad keeping the original orientation, centre and polarity, and reuses that shape's
 * geometry.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System.Linq;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class Octagon : Shape
    {

        public Octagon(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) 
            : base(pad,pad.Centre,strokeStyleFactory)
        {
            var symbol = pad.Symbol as OctagonSymbol;
            var cutSize = symbol.CornerSize;
            var chamferedRectangleSymbol = new ChamferedRectangleSymbol(symbol.Size, cutSize, Corner.All);
            var newPad = new Pad(chamferedRectangleSymbol, pad.Orientation, pad.Centre, pad.Polarity);
            var chamferedRectangle = new ChamferedRectangle(d2dFactory, strokeStyleFactory, newPad);
            Geometry = chamferedRectangle.Geometry;
        }
    }
}
