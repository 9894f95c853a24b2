/*
 * Builds a square pad with a round hole. The factory's geometry for the pad symbol around the
 * centre is turned by the pad's orientation and stored, and the untransformed geometry is disposed
 * once the transformed one exists.
 */
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using Geometry = SharpDX.Direct2D1.Geometry;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareRoundDonut : Shape
    {
        
        #region Constructors ----------------------------------------------------------------------

        public SquareRoundDonut(SDXD2D.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) :
            base(pad, pad.Centre, strokeStyleFactory)
        {
            var squareRoundDonutFactory = new SquareRoundDonutFactory();
            using (Geometry geometry = squareRoundDonutFactory.GetGeometry(d2dFactory, pad.Symbol, Centre))
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }

        #endregion

    }
}
