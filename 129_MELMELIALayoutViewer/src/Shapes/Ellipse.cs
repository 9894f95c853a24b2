/*
 * Turns an ellipse pad symbol into Direct2D geometry centred on the pad centre.
 */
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
            // The ellipse is built unrotated and then transformed to the pad orientation.
            var geometry = new SharpDX.Direct2D1.Ellipse();
            geometry.Point = new Vector2(Centre.X, Centre.Y);

            var symbol = pad.Symbol as EllipseSymbol;
            // Diameters are halved into radii. For example, DiameterX 4 and DiameterY 2 give radii
            // 2 and 1.
            geometry.RadiusX = symbol.DiameterX / 2f;
            geometry.RadiusY = symbol.DiameterY / 2f;

            // The using block disposes the unrotated EllipseGeometry once Transform returns.
            using (var ellipse = new EllipseGeometry(factory, geometry))
            {
                Geometry = Transform(factory, ellipse, pad.Orientation, Centre);
            }
        }
    }
}
