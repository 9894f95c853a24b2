/*
 * Builds a rectangle pad geometry from the pad's RectangleSymbol, centred on the pad centre and
 * rotated by the pad orientation.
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
    internal class Rectangle : Shape
    {
        public Rectangle(Factory factory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.RectangleSymbol;

            var width = odbSymbol.Width;
            var height = odbSymbol.Height;
            // The top-left corner sits half the size back from the centre: width 10 and height 4
            // at (0, 0) give location (-5, -2).
            var rect = new RectangleF()
            {
                Location = new Vector2(Centre.X - width / 2, Centre.Y - height / 2),
                Width = width,
                Height = height
            };

            // The axis-aligned rectangle is disposed after Shape.Transform returns the oriented
            // geometry.
            using (var geom = new RectangleGeometry(factory, rect))
            {
                Geometry = Shape.Transform(factory, geom, pad.Orientation, Centre);
            }
        }
    }
}
