/*
 * Builds a triangle pad from its symbol's base and height, centred on the pad centre, then rotates
 * and mirrors it by the pad's orientation.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    class Triangle : Shape
    {
        #region Constructors ----------------------------------------------------------------------

        public Triangle(SDXD2D.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) :
            base(pad, pad.Centre, strokeStyleFactory)
        {
            Geometry = GetGeometry(d2dFactory, pad, Centre);
        }

        #endregion

        private static SDXD2D.Geometry GetGeometry (SDXD2D.Factory factory, Pad pad, Vector2 centre)
        {
            var triangle = pad.Symbol as TriangleSymbol;
            // Both values are halved, so the triangle spans Base by Height with its bounding box,
            // not its centroid, on the centre.
            float @base = triangle.Base / 2;
            float height = triangle.Height / 2;
            
            var vertex0 = new Vector2(centre.X + @base, centre.Y - height);
            var vertex1 = new Vector2(centre.X - @base, centre.Y - height);
            // For example, base 4 and height 6 at the origin give (2,-3), (-2,-3) and apex (0,3),
            // and the figure closes back to the first vertex.
            var vertex2 = new Vector2(centre.X, centre.Y + height);

            SDXD2D.Geometry geometry;
            using (var pathGeometry = new PathGeometry(factory))
            {
                GeometrySink gs = pathGeometry.Open();
                gs.BeginFigure(vertex0, FigureBegin.Filled);
                gs.AddLine(vertex1);
                gs.AddLine(vertex2);
                gs.EndFigure(FigureEnd.Closed);
                gs.Close();
                geometry = Transform(factory, pathGeometry, pad.Orientation, centre);
            }
            return geometry;
        }
    }
}
