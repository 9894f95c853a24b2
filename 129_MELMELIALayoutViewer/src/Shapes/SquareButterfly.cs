/*
 * Builds a square butterfly pad: two diagonally opposite quarters of a square that meet at the
 * pad's centre. They are drawn as one outline, then rotated and mirrored by the pad's orientation.
 */
using System.Drawing;
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using Geometry = SharpDX.Direct2D1.Geometry;
using MathUtil = SharpDX.MathUtil;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;
using SizeF = System.Drawing.SizeF;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareButterfly : Shape
    {
        
        #region Constructors ----------------------------------------------------------------------

        public SquareButterfly(SDXD2D.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) :
            base(pad, pad.Centre, strokeStyleFactory)
        {
            Geometry = GetGeometry(d2dFactory, pad, Centre);
        }

        #endregion

        private static SDXD2D.Geometry GetGeometry(SDXD2D.Factory factory, Pad pad, Vector2 centre)
        {
            // pad.Symbol must be a SquareButterflySymbol; otherwise the cast gives null and
            // reading Size throws.
            var squareButterfly = pad.Symbol as SquareButterflySymbol;
            float halfSize = squareButterfly.Size / 2;

            SDXD2D.Geometry result;
            using (var geometry = new SDXD2D.PathGeometry(factory))
            {
                // With h as halfSize, the outline runs (-h,+h), (-h,0), (+h,0), (+h,-h), (0,-h),
                // (0,+h) relative to centre and then closes. It crosses itself at the centre, so
                // the (-x,+y) and (+x,-y) quarters are filled.
                var point = new SDXM.RawVector2(centre.X - halfSize, centre.Y + halfSize);
                var gs = geometry.Open();
                gs.BeginFigure(point, SDXD2D.FigureBegin.Filled);

                SDXM.RawVector2[] points = new SDXM.RawVector2[5];
                points[0] = new SDXM.RawVector2(centre.X - halfSize, centre.Y);
                points[1] = new SDXM.RawVector2(centre.X + halfSize, centre.Y);
                points[2] = new SDXM.RawVector2(centre.X + halfSize, centre.Y - halfSize);
                points[3] = new SDXM.RawVector2(centre.X, centre.Y - halfSize);
                points[4] = new SDXM.RawVector2(centre.X, centre.Y + halfSize);
                gs.AddLines(points);

                gs.EndFigure(SDXD2D.FigureEnd.Closed);
                gs.Close();
                
                // The transform is applied while the path is still alive; the using block then
                // disposes the local path.
                result = Transform(factory, geometry, pad.Orientation, centre);
            }
            return result;
        }
    }
}
