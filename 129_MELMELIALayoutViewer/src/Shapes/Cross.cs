/*
 * Builds a cross-shaped pad. CrossFactory makes four widened line halves, two vertical and two
 * horizontal, and groups them with winding fill. Cross then transforms the group by the pad's
 * orientation around its centre. Each half runs from the middle of the symbol box out to one edge,
 * at the X or Y offset given by the symbol's cross point. With round line ends, each half is
 * shortened by half its width so the round cap stays inside the box. The exception is a half whose
 * end sits on the other line, which gets a square, full-length end.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System.Collections.Generic;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Cross : Shape
    {
        public Cross(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as CrossSymbol;
            var factory = new CrossFactory(d2dFactory, symbol, Centre, strokeStyleFactory);
            // The group from GetGeometry is disposed once Transform has returned.
            using (var geometry = factory.GetGeometry())
            {
                this.Geometry = Transform(d2dFactory, geometry, pad.Orientation, this.Centre);
            }
        }
    }

    internal class CrossFactory
    {
        private Factory m_d2dFactory;
        private StrokeStyleFactory m_strokeStyleFactory;
        private CrossSymbol m_symbol;
        private Vector2 m_centre;

        public CrossFactory(Factory d2dFactory, CrossSymbol symbol, Vector2 centre, StrokeStyleFactory strokeStyleFactory)
        {
            m_d2dFactory = d2dFactory;
            m_strokeStyleFactory = strokeStyleFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var geometries = new List<Geometry>();

            var halfCrossWidth = m_symbol.Size.Width / 2;
            var halfCrossHeight = m_symbol.Size.Height / 2;
            // CrossPoint is measured from the box's minimum X and Y edges; subtracting the half
            // size turns it into an offset from the centre, so Width 10 and CrossPoint.X 3 give
            // -2.
            var verticalLineX = m_symbol.CrossPoint.X - halfCrossWidth;
            var horizontalLineY = m_symbol.CrossPoint.Y - halfCrossHeight;

            var topLeft = m_centre + new Vector2(verticalLineX, halfCrossHeight);
            var bottomLeft = m_centre + new Vector2(verticalLineX, -halfCrossHeight);
            // Both vertical halves start at the centre's Y, not at the horizontal line's Y, so
            // they meet at the middle of the box.
            var crossCentreAdjusted = m_centre + new Vector2(verticalLineX, 0);

            var rightUpper = m_centre + new Vector2(halfCrossWidth, horizontalLineY);
            var leftUpper = m_centre + new Vector2(-halfCrossWidth, horizontalLineY);
            var crossMiddleAdjusted = m_centre + new Vector2(0, horizontalLineY);

            // Needs to be adjusted only on rounded rendering
            Vector2 endAdjustment = default;
            if (m_symbol.LineStyle == LineStyle.Round)
            {
                // A round cap reaches half the stroke width past its end point. Pulling the end in
                // by that much keeps the top half's cap at +halfHeight and the bottom half's cap
                // at -halfHeight.
                endAdjustment = new Vector2(0, m_symbol.VerticalLineWidth / 2);
            }
            geometries.Add(CreateVerticalWidenedLine(crossCentreAdjusted, topLeft, -endAdjustment, horizontalLineY));
            geometries.Add(CreateVerticalWidenedLine(crossCentreAdjusted, bottomLeft, endAdjustment, horizontalLineY));

            Vector2 endAdjustmentHorizontal = default;
            if (m_symbol.LineStyle == LineStyle.Round)
            {
                endAdjustmentHorizontal = new Vector2(m_symbol.HorizontalLineWidth / 2, 0);
            }
            geometries.Add(CreateHorizontalWidenedLine(crossMiddleAdjusted, rightUpper, -endAdjustmentHorizontal, verticalLineX));
            geometries.Add(CreateHorizontalWidenedLine(crossMiddleAdjusted, leftUpper, endAdjustmentHorizontal, verticalLineX));

            // Winding fill makes overlapping halves fill as one area instead of leaving holes
            // where they cross.
            return new GeometryGroup(m_d2dFactory, FillMode.Winding, geometries.ToArray());
        }

        /// <summary>
        /// Horizontal lines are scaled on vertical line width.
        /// In case of round linewidth, if the horizontal line is widened, it can cover the vertical line, because it is extended 
        /// </summary>
        private Geometry CreateHorizontalWidenedLine(Vector2 startPoint, Vector2 endPoint, Vector2 endAdjustment, float crossX)
        {
            var lineStyle = m_symbol.LineStyle;
            var worldCrossX = m_centre.X + crossX;
            // Compares the unadjusted end X with the vertical line's X in board coordinates. When
            // it lies within half the vertical line width, the end is drawn square with no
            // shortening.
            if (lineStyle == LineStyle.Round && LineEndIntersectsCrossPoint(endPoint.X, worldCrossX, m_symbol.VerticalLineWidth))
            {
                lineStyle = LineStyle.Square;
                endAdjustment = Vector2.Zero;
            }
            var strokeStyle = GetStrokeStyle(m_symbol.HorizontalLineWidth, lineStyle);
            return CreateWidenedLine(startPoint, endPoint, endAdjustment, strokeStyle);
        }

        /// <summary>
        /// Vertical lines are scaled on horizontal line width.
        /// In case of round linewidth, if the vertical line is widened, it can cover the horizontal line, because it is extended 
        /// </summary>
        private Geometry CreateVerticalWidenedLine(Vector2 startPoint, Vector2 endPoint, Vector2 endAdjustment, float crossY)
        {
            var lineStyle = m_symbol.LineStyle;
            var worldCrossY = m_centre.Y + crossY;
            // Example: Height 10 and CrossPoint.Y 9.5 put the horizontal line at Y 4.5. The top
            // end is at 5, and with HorizontalLineWidth 2 the checks 5.5 >= 5 and 3.5 <= 5 hold,
            // so that end is square.
            if (lineStyle == LineStyle.Round && LineEndIntersectsCrossPoint(endPoint.Y, worldCrossY, m_symbol.HorizontalLineWidth))
            {
                lineStyle = LineStyle.Square;
                endAdjustment = Vector2.Zero;
            }
            var strokeStyle = GetStrokeStyle(m_symbol.VerticalLineWidth, lineStyle);
            return CreateWidenedLine(startPoint, endPoint, endAdjustment, strokeStyle);
        }

        private bool LineEndIntersectsCrossPoint(float endPoint, float crossPoint, float linewidth)
        {
            //W - width of line, r - radius of round line, C - cross point
            //round: crossPoint >= endPoint - r && crossPoint <= endPoint + r
            //otherwise: crossPoint >= endPoint - W/2 && crossPoint <= endPoint + W/2
            var linewidthHalf = linewidth / 2;
            // True when endPoint lies in the closed range crossPoint ± linewidth/2.
            return crossPoint + linewidthHalf >= endPoint && crossPoint - linewidthHalf <= endPoint;
        }

        private Geometry CreateWidenedLine(Vector2 startPoint, Vector2 endPoint, Vector2 endAdjustment, (StrokeStyle, float width) strokeStyle)
        {
            var path = GetLinePath(startPoint, endPoint, endAdjustment);
            return Widen(strokeStyle, path);
        }

        private Geometry Widen((StrokeStyle strokeStyle, float width) strokeStyle, PathGeometry path)
        {
            var widenedGeometry = new PathGeometry(m_d2dFactory);
            var widenedSink = widenedGeometry.Open();
            // Outlines the line with the stroke's width and style at a flattening tolerance of
            // 0.25, writing into a new geometry that the caller then owns.
            path.Widen(strokeStyle.width, strokeStyle.strokeStyle, .25f, widenedSink);
            widenedSink.Close();
            return widenedGeometry;
        }

        private PathGeometry GetLinePath(Vector2 startPoint, Vector2 endPoint, Vector2 endAdjustment)
        {
            var lineGeometry = new PathGeometry(m_d2dFactory);
            var sink = lineGeometry.Open();
            sink.BeginFigure(startPoint, FigureBegin.Filled);
            // Moves the end point by the adjustment; a default or zero adjustment leaves it
            // unchanged.
            sink.AddLine(endPoint + endAdjustment);
            sink.EndFigure(FigureEnd.Open);
            sink.Close();
            return lineGeometry;
        }

        private (StrokeStyle, float width) GetStrokeStyle(float lineWidth, LineStyle lineStyle)
        {
            ISymbol symbol;
            if (lineStyle == LineStyle.Round)
            {
                // Round lines are described by an EllipseSymbol and all others by a
                // RectangleSymbol of the same width. StrokeStyleFactory.GetLineStyle turns that
                // symbol into a stroke style and width.
                symbol = new EllipseSymbol(lineWidth);
            }
            else
            {
                symbol = new RectangleSymbol(lineWidth);
            }
            return m_strokeStyleFactory.GetLineStyle(symbol);
        }
    }
}
