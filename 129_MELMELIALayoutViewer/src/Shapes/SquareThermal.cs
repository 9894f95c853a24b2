/*
 * Builds a square thermal pad. A SquareThermalFactory picks the outline variant from the pad's
 * symbol, and the result is rotated and mirrored by the pad's orientation before being stored as
 * the shape's geometry.
 */
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareThermal : Shape
    {
        #region Constructors ----------------------------------------------------------------------

        public SquareThermal(SDXD2D.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) :
            base(pad, pad.Centre, strokeStyleFactory)
        {
            var squareThermalFactory = new SquareThermalFactory(d2dFactory, pad, Centre);
            using (var geometry = squareThermalFactory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }

        #endregion
    }
}
