using SharpDX;
using SharpDX.Direct2D1;

using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Ellipse: Shape
    {
        public Ellipse(Factory factory,
                        StrokeStyleFactory strokeStyleFactory,
                        Pad pad)
            : base(pad,pad.Centre, strokeStyleFactory)
        {
            // An ellipse is symmetric about its centre, so no orientation transform is applied.
            var geometry = new SharpDX.Direct2D1.Ellipse();
            geometry.Point = new Vector2(Centre.X, Centre.Y);

            // This assumes the pad's symbol is an EllipseSymbol. Any other symbol type gives a
            // null and throws here.
            var symbol = pad.Symbol as EllipseSymbol;
            geometry.RadiusX = symbol.DiameterX / 2f;
            geometry.RadiusY = symbol.DiameterY / 2f;

            Geometry = new EllipseGeometry(factory, geometry);
        }
    }
}
