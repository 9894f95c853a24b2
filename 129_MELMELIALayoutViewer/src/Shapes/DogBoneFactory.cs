/*
 * Builds a dog-bone outline from three filled figures, joined in a winding-fill group. One is a
 * vertical bar placed by HorizontalCrossPoint. The other two are horizontal bars spanning the full
 * width at +Height/2 and -Height/2. GetVerticalLineSegments works out the vertical bar's points
 * and its four corner-radius fillets into the horizontal bars. Any fillet that would pass the left
 * or right edge is clamped to zero size. GetHorizontalLine reads those arcs back to choose, in
 * Round style, which quarters of each end cap become square.
 */
using System.Collections.Generic;
using System.Linq;
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class DogBoneFactory : ShapeFactoryBase
    {
        private readonly Factory m_d2dFactory;
        private readonly DogBoneSymbol m_symbol;
        private readonly Vector2 m_centre;
        private Size2F m_cornerSize => new Size2F(m_symbol.CornerRadius, m_symbol.CornerRadius);
        /// <summary>
        /// Each end cap's radius is half the bar thickness, so every cap is a semicircle.
        /// </summary>
        private Size2F m_roundedEndSize => new Size2F(m_symbol.HorizontalLineWidth / 2f, m_symbol.HorizontalLineWidth / 2f);
        /// <summary>
        /// These are the symbol's outer X limits, which CreateLeftArc and CreateRightArc clamp
        /// fillet points to.
        /// </summary>
        private float m_leftEdge => m_centre.X - m_symbol.Size.Width / 2f;
        private float m_rightEdge => m_centre.X + m_symbol.Size.Width / 2f;

        public DogBoneFactory(Factory d2dFactory, DogBoneSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var geometries = new List<Geometry>();

            // Segments are computed first because both horizontal bars check the returned arcs for
            // zero size.
            var segments = GetVerticalLineSegments();
            Geometry verticalLine = GetVerticalLine(segments.Item1, segments.Item2, segments.Item3);
            geometries.Add(verticalLine);

            Vector2 leftTopStart = m_centre + new Vector2(-m_symbol.Size.Width / 2f, m_symbol.Size.Height / 2f);
            Vector2 rightTopEnd = m_centre + new Vector2(m_symbol.Size.Width / 2f, m_symbol.Size.Height / 2f);
            Geometry topHorizontalLine = GetHorizontalLine(leftTopStart, rightTopEnd, m_symbol.HorizontalLineWidth, segments);
            geometries.Add(topHorizontalLine);

            Vector2 leftBottomStart = m_centre + new Vector2(-m_symbol.Size.Width / 2f, -m_symbol.Size.Height / 2f);
            Vector2 rightBottomEnd = m_centre + new Vector2(m_symbol.Size.Width / 2f, -m_symbol.Size.Height / 2f);
            Geometry bottomHorizontalLine = GetHorizontalLine(leftBottomStart, rightBottomEnd, m_symbol.HorizontalLineWidth, segments);
            geometries.Add(bottomHorizontalLine);

            return new GeometryGroup(m_d2dFactory, FillMode.Winding, geometries.ToArray());
        }

        /// <summary>
        /// Traces one bar as a single closed figure. It starts at the -Y corner of the left end,
        /// then runs around that end, along the +Y side and around the right end. Closing the
        /// figure draws the -Y side.
        /// </summary>
        private Geometry GetHorizontalLine(Vector2 start, Vector2 end, float width, (Vector2[], ArcSegment[], ArcSegment[]) segments)
        {
            var topLeft = new Vector2(0, width / 2f);

            Vector2 leftEdge = start;
            Vector2 rightEdge = end;
            // The top bar lies on the +Y side of the centre, so its side facing the vertical bar
            // is its -Y side.
            bool isTop = start.Y > m_centre.Y;

            // Round ends are pulled in by half the thickness so each cap ends exactly at the
            // symbol edge. For example, width 10 and thickness 2 move the left end from X -5 to
            // -4, and the cap reaches back out to -5.
            if (m_symbol.LineStyle == LineStyle.Round)
            {
                var halfWidth = new Vector2(width / 2f, 0);
                start = start + halfWidth;
                end = end - halfWidth;
            }

            var topEndPoint = start + topLeft;
            var topStartPoint = end + topLeft;
            var bottomStartPoint = start - topLeft;
            var bottomEndPoint = end - topLeft;

            var lineGeometry = new PathGeometry(m_d2dFactory);
            var sink = lineGeometry.Open();
            sink.BeginFigure(bottomStartPoint, FigureBegin.Filled);

            if (m_symbol.LineStyle == LineStyle.Round)
            {
                //add start of line
                if (segments.Item2.Any(a => a.Size == Size2F.Zero) && isTop)
                {
                    sink.AddLine(leftEdge - topLeft);
                    sink.AddLine(leftEdge);
                }
                else
                {
                    var startArc = CreateArc(leftEdge, m_roundedEndSize);
                    sink.AddArc(startArc);
                }


                //add end of line
                if (segments.Item2.Any(a => a.Size == Size2F.Zero) && !isTop)
                {
                    sink.AddLine(leftEdge + topLeft);
                }
                else
                {
                    var endArc = CreateArc(topEndPoint, m_roundedEndSize);
                    sink.AddArc(endArc);
                }
            }
            else
            {
                sink.AddLine(topEndPoint);
            }

            sink.AddLine(topStartPoint);

            if (m_symbol.LineStyle == LineStyle.Round)
            {
                // The right end mirrors the left using the right fillets. The bottom bar squares
                // its +Y quarter first, and the top bar squares its -Y quarter last.
                if (segments.Item3.Any(a => a.Size == Size2F.Zero) && !isTop)
                {
                    sink.AddLine(rightEdge + topLeft);
                    sink.AddLine(rightEdge);
                }
                else
                {
                    var arc = CreateArc(rightEdge, m_roundedEndSize);
                    sink.AddArc(arc);
                }

                if (segments.Item3.Any(a => a.Size == Size2F.Zero) && isTop)
                {
                    sink.AddLine(rightEdge - topLeft);
                }
                else
                {
                    var arc = CreateArc(bottomEndPoint, m_roundedEndSize);
                    sink.AddArc(arc);
                }
            }
            else
            {
                // The ends were not moved in square style, so this is bottomEndPoint and the bar
                // is a plain rectangle.
                sink.AddLine(rightEdge - topLeft);
            }

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return lineGeometry;
        }

        /// <summary>
        /// Only points 0 to 4 are set. The tuple holds points, left arcs and right arcs in that
        /// order, which callers read as Item1, Item2 and Item3.
        /// </summary>
        private (Vector2[], ArcSegment[], ArcSegment[]) GetVerticalLineSegments()
        {
            var points = new Vector2[8];

            var rightArcs = new ArcSegment[2];
            var leftArcs = new ArcSegment[2];

            // x is the vertical bar's left side relative to the centre, because
            // HorizontalCrossPoint is measured from the left edge to the bar's middle. For
            // example, width 10, cross point 3 and bar width 1 give 3 - 5 - 0.5 = -2.5.
            float x = m_symbol.HorizontalCrossPoint - m_symbol.Size.Width / 2f - m_symbol.VerticalLineWidth / 2f;

            // The bar's sides stop one corner radius short of each horizontal bar's inner side,
            // which leaves room for the fillets.
            points[0] = m_centre + new Vector2(x, m_symbol.Size.Height / 2f - m_symbol.HorizontalLineWidth / 2f - m_symbol.CornerRadius);
            points[1] = m_centre + new Vector2(x, -m_symbol.Size.Height / 2f + m_symbol.HorizontalLineWidth / 2f + m_symbol.CornerRadius);

            // leftPoint lies on the -Y bar's inner side, one radius left of the vertical bar.
            // Passing points[1] by ref lets a clamp move that array element.
            Vector2 leftPoint = points[1] + new Vector2(-m_symbol.CornerRadius, -m_symbol.CornerRadius);
            leftArcs[0] = CreateLeftArc(ref points[1], ref leftPoint);

            // This point lies on the same inner side, one radius right of the bar's right side,
            // and the lower-right fillet starts here.
            points[2] = points[1] + new Vector2(m_symbol.CornerRadius + m_symbol.VerticalLineWidth, -m_symbol.CornerRadius);

            Vector2 rightPoint = points[2] + new Vector2(-m_symbol.CornerRadius, m_symbol.CornerRadius);
            rightArcs[0] = CreateRightArc(ref points[2], ref rightPoint);

            points[3] = points[0] + new Vector2(m_symbol.VerticalLineWidth, 0);
            Vector2 rightPoint2 = points[3] + new Vector2(m_symbol.CornerRadius, m_symbol.CornerRadius);
            rightArcs[1] = CreateRightArc(ref points[3], ref rightPoint2);

            // This point mirrors that position on the +Y bar at the left. The last fillet ends at
            // points[0], which closes the outline.
            points[4] = points[0] + new Vector2(-m_symbol.CornerRadius, m_symbol.CornerRadius);
            leftArcs[1] = CreateLeftArc(ref points[4], ref points[0]);

            return (points, leftArcs, rightArcs);
        }

        /// <summary>
        /// Keeps a fillet inside the right edge. If the end point, or failing that the start point,
        /// lies beyond m_rightEdge, that point's X is moved onto the edge and the arc gets zero
        /// size. Both points are ref, so the caller's values change too.
        /// </summary>
        private ArcSegment CreateRightArc(ref Vector2 startPoint, ref Vector2 endPoint)
        {
            Size2F arcSize = m_cornerSize;

            if (endPoint.X > m_rightEdge)
            {
                endPoint.X = m_rightEdge;
                arcSize = Size2F.Zero;
            }
            else if (startPoint.X > m_rightEdge)
            {
                startPoint.X = m_rightEdge;
                arcSize = Size2F.Zero;
            }

            return CreateArc(endPoint, arcSize);
        }

        /// <summary>
        /// Mirror of CreateRightArc for m_leftEdge.
        /// </summary>
        private ArcSegment CreateLeftArc(ref Vector2 startPoint, ref Vector2 endPoint)
        {
            Size2F arcSize = m_cornerSize;

            if (endPoint.X < m_leftEdge)
            {
                endPoint.X = m_leftEdge;
                arcSize = Size2F.Zero;
            }
            else if (startPoint.X < m_leftEdge)
            {
                startPoint.X = m_leftEdge;
                arcSize = Size2F.Zero;
            }

            return CreateArc(endPoint, arcSize);
        }

        /// <summary>
        /// Goes from +Y to -Y down the left side, fillets into the -Y bar, crosses its inner side
        /// and fillets up the right side. It then fillets into the +Y bar, crosses back and closes
        /// through the last fillet. The fillet flares overlap the horizontal bars and merge with
        /// them under winding fill.
        /// </summary>
        private Geometry GetVerticalLine(Vector2[] points, ArcSegment[] leftArcs, ArcSegment[] rightArcs)
        {
            var lineGeometry = new PathGeometry(m_d2dFactory);
            var sink = lineGeometry.Open();

            sink.BeginFigure(points[0], FigureBegin.Filled);
            sink.AddLine(points[1]);

            sink.AddArc(leftArcs[0]);

            sink.AddLine(points[2]);

            sink.AddArc(rightArcs[0]);

            sink.AddLine(points[3]);

            sink.AddArc(rightArcs[1]);
            sink.AddLine(points[4]);

            sink.AddArc(leftArcs[1]);

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return lineGeometry;
        }
    }
}
