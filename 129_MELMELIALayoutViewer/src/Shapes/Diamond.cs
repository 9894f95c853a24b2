/*
 * Builds the filled diamond outline of a pad from its symbol's Size, then transforms it by the
 * pad's orientation around the centre and disposes the untransformed path afterwards.
 */
using MELMELIA.Odb.Features;
using D2 = SharpDX.Direct2D1;
using SharpDxVector2 = SharpDX.Vector2;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Diamond : Shape
    {
        public Diamond(D2.Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            // Expects a DiamondSymbol; any other symbol makes the cast yield null.
            var symbol = pad.Symbol as DiamondSymbol;
            using (D2.PathGeometry geometry = GetPathGeometry(d2dFactory, symbol, this.Centre))
            {
                this.Geometry = Transform(d2dFactory, geometry, pad.Orientation, this.Centre);
            }
        }

        private static D2.PathGeometry GetPathGeometry(D2.Factory factory, DiamondSymbol symbol, SharpDxVector2 centre)
        {
            var geometry = new D2.PathGeometry(factory);
            var sink = geometry.Open();
            var halfWidth = symbol.Size.Width / 2;
            var halfHeight = symbol.Size.Height / 2;
            // The vertices sit at the midpoints of the Size box's left, top, right and bottom
            // edges: Width 4 and Height 2 around (0,0) give (-2,0), (0,1), (2,0) and (0,-1).
            var bottomLeft = new SharpDxVector2(centre.X - halfWidth, centre.Y);
            var topLeft = new SharpDxVector2(centre.X, centre.Y + halfHeight);
            var topRight = new SharpDxVector2(centre.X + halfWidth, centre.Y);
            var bottomRight = new SharpDxVector2(centre.X, centre.Y - halfHeight);
            sink.BeginFigure(bottomLeft, D2.FigureBegin.Filled);
            sink.AddLine(topLeft);
            sink.AddLine(topRight);
            sink.AddLine(bottomRight);
            sink.EndFigure(D2.FigureEnd.Closed);
            sink.Close();
            return geometry;
        }
    }
}
