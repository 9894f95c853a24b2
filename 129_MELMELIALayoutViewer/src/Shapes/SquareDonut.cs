/*
 * Builds a square donut pad. The factory's square frame around the pad centre is rotated and
 * mirrored by the pad's orientation and stored as the shape's geometry.
 */
using System.Drawing;
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using Color = System.Drawing.Color;
using Geometry = SharpDX.Direct2D1.Geometry;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareDonut : Shape
    {
        
        #region Constructors ----------------------------------------------------------------------

        public SquareDonut(SDXD2D.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) :
            base(pad, pad.Centre, strokeStyleFactory)
        {
            // A symbol of another type gives null here, and the factory's first read of it throws.
            var squareDonut = pad.Symbol as SquareDonutSymbol;
            var squareDonutFactory = new SquareDonutFactory();
            using (var geometry = squareDonutFactory.GetGeometry(d2dFactory, squareDonut, Centre))
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }

        #endregion

    }
}
