/*
 * Builds the filled outline of a rectangle pad whose chosen corners are cut off by straight
 * chamfers, then transforms it by the feature's orientation around the pad centre. GetPathGeometry
 * visits the corners in the order top-right, top-left, bottom-left, bottom-right. A corner flagged
 * in symbol.Corners is replaced by two points CornerRadius in from it along each edge; an
 * unflagged corner is visited as is. The closed figure supplies the last edge back to the start.
 */
using MELMELIA.Odb.Features;
using Dxgi = SharpDX.DXGI;
using D2 = SharpDX.Direct2D1;
using SDXMaths = SharpDX.Mathematics.Interop;
using SharpDxVector2 = SharpDX.Vector2;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class ChamferedRectangle : Shape
    {
        /// <summary>
        /// The base call casts the feature to Pad, so only pads can be passed.
        /// </summary>
        public ChamferedRectangle(D2.Factory factory, StrokeStyleFactory strokeStyleFactory, Feature feature) : base(feature, ((Pad)feature).Centre, strokeStyleFactory)
        {
            var symbol = feature.Symbol as ChamferedRectangleSymbol;
            // The untransformed path is disposed when the using block ends, after Transform has
            // returned.
            using (D2.PathGeometry geometry = ChamferedRectangle.GetPathGeometry(factory, symbol, this.Centre))
            {
                this.Geometry = Transform(factory, geometry, feature.Orientation, this.Centre);
            }
        }
        private static D2.PathGeometry GetPathGeometry(D2.Factory factory, ChamferedRectangleSymbol symbol, SharpDxVector2 centre)
        {
            var geometry = new D2.PathGeometry(factory);
            // CornerRadius is the length of the straight cut along both edges of a flagged corner.
            var radius = symbol.CornerRadius;
            Corner chamferedCorners = symbol.Corners;

            var halfWidth = symbol.Width / 2;
            var halfHeight = symbol.Height / 2;
            var f = radius;
            SharpDxVector2 point;
            var sink = geometry.Open();
            // Example: Width 10, Height 6, CornerRadius 1, centre (0,0), top-right flagged: the
            // figure starts at (5,2) and the cut runs to (4,3). Unflagged, it starts at (5,3).
            if ((chamferedCorners & Corner.TopRight) != 0)
            {
                point = centre + new SharpDxVector2(halfWidth, halfHeight - f);
                sink.BeginFigure(point, D2.FigureBegin.Filled);
                sink.AddLine(centre + new SharpDxVector2(halfWidth - f, halfHeight));
            }
            else
            {
                point = centre + new SharpDxVector2(halfWidth, halfHeight);
                sink.BeginFigure(point, D2.FigureBegin.Filled);
            }

            if ((chamferedCorners & Corner.TopLeft) != 0)
            {
                var lineEnd = centre + new SharpDxVector2(-halfWidth + f, halfHeight);
                sink.AddLine(lineEnd);
                sink.AddLine(centre + new SharpDxVector2(-halfWidth, halfHeight - f));
            }
            else
            {
                var lineEnd = centre + new SharpDxVector2(-halfWidth, halfHeight);
                sink.AddLine(lineEnd);
            }

            if ((chamferedCorners & Corner.BottomLeft) != 0)
            {
                var lineEnd = centre + new SharpDxVector2(-halfWidth, -halfHeight + f);
                sink.AddLine(lineEnd);
                sink.AddLine(centre + new SharpDxVector2(-halfWidth + f, -halfHeight));
            }
            else
            {
                var lineEnd = centre + new SharpDxVector2(-halfWidth, -halfHeight);
                sink.AddLine(lineEnd);
            }

            if ((chamferedCorners & Corner.BottomRight) != 0)
            {
                var lineEnd = centre + new SharpDxVector2(halfWidth - f, -halfHeight);
                sink.AddLine(lineEnd);
                sink.AddLine(centre + new SharpDxVector2(halfWidth, -halfHeight + f));
            }
            else
            {
                var lineEnd = centre + new SharpDxVector2(halfWidth, -halfHeight);
                sink.AddLine(lineEnd);
            }

            sink.EndFigure(D2.FigureEnd.Closed);
            sink.Close();
            return geometry;
        }
    }
}
