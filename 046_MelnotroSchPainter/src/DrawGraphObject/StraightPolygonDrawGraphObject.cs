/*
 * Draws a schematic straight polygon, places its editing handles, and resolves which handle or
 * region a point hits. GetHandles is shared by handle drawing and hit testing, so both always
 * agree on where handles lie. A four-vertex polygon gets corner handles at its child bounds. Every
 * axis-aligned edge also gets a midpoint handle tagged vertical or horizontal. DrawNormal fills
 * and outlines the polygon, but inside an "InvertedObjects" group, for an unplaced polygon, it
 * draws its trailing closing segments in a thin solid pen.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;

using DXP.Kernel.Basic;

using NLog;

using rt_basic;

using Rt_Schematic;



using DxpTStringClass = rt_basic.TStringClass;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Vertex indices on the polygon interface are 1-based; the Point arrays built here are
    /// 0-based.
    /// </summary>
    public class StraightPolygonDrawGraphObject : PolygonDrawGraphObject
    {
        /// <summary>
        /// Exactly four vertices counts as simple, which is the only case that gets corner handles.
        /// </summary>
        private bool IsSimple(SCHInterfaces.IStraightPolygon poly)
        {
            return poly.GetState_VerticesCount() == 4;
        }

        /// <summary>
        /// Builds corner handles for simple polygons and one midpoint slot per edge, including the
        /// closing edge from the last vertex back to the first.
        /// </summary>
        protected virtual Handles GetHandles(
            DrawObjectInfo drawObject, SCHInterfaces.IStraightPolygon poly)
        {
            var handles = new Handles();

            if (IsSimple(poly))
            {
                // Corners come from the draw object's child bounds, not from the vertices, so they
                // frame the shape even if it is not an axis-aligned rectangle.
                var bounds = drawObject.NonAccessibleChildrenBounds;

                handles.LocationRightTop = new Point(bounds.Right, bounds.Top);
                handles.LocationLeftBottom = new Point(bounds.Left, bounds.Bottom);
                handles.LocationLeftTop = new Point(bounds.Left, bounds.Top);
                handles.LocationRightBottom = new Point(bounds.Right, bounds.Bottom);
            }

            int vertexCount = poly.GetState_VerticesCount();
            // One slot per edge, since a closed polygon has as many edges as vertices; diagonal
            // edges leave their slot null.
            handles.SegmentCenters = new Tuple<Point, bool>[vertexCount];

            TLocation prevVertex = new TLocation();
            TLocation nextVertex = new TLocation();

            for (int i = 1; i <= vertexCount; i++)
            {
                // After the first step each edge starts where the previous one ended, so each
                // vertex is read about once.
                if (i == 1)
                    prevVertex = poly.GetState_Vertex(i);
                else
                    prevVertex = nextVertex;

                // The last edge wraps to vertex 1, closing the polygon.
                if (i < vertexCount)
                    nextVertex = poly.GetState_Vertex(i + 1);
                else
                    nextVertex = poly.GetState_Vertex(1);

                // A vertical edge, for example (0,0) to (0,10), gives centre (0,5) flagged true;
                // integer division truncates odd sums, so (0,0) to (0,7) gives (0,3).
                if (prevVertex.X == nextVertex.X)
                {
                    handles.SegmentCenters[i - 1] =
                        new Tuple<Point, bool>(
                            new Point(prevVertex.X, (prevVertex.Y + nextVertex.Y) / 2),
                            true);
                }
                else if (prevVertex.Y == nextVertex.Y)
                {
                    // A horizontal edge is flagged false; an edge that is both (coincident
                    // vertices) takes the vertical branch above.
                    handles.SegmentCenters[i - 1] =
                        new Tuple<Point, bool>(
                            new Point((prevVertex.X + nextVertex.X) / 2, prevVertex.Y),
                            false);
                }
            }

            return handles;
        }

        /// <summary>
        /// Always false here; overrides can report a collapsed shape, which suppresses the fill and
        /// the auto-close segments.
        /// </summary>
        protected virtual bool IsCollapsed(SCHInterfaces.IStraightPolygon poly)
        {
            return false;
        }

        /// <summary>
        /// Copies vertices 1..n into points 0..n-1 in order.
        /// </summary>
        protected virtual Point[] SetupVertexList(SCHInterfaces.IStraightPolygon poly)
        {
            int vertexCount = poly.GetState_VerticesCount();

            Point[] points = new Point[vertexCount];
            for (int i = 0; i < vertexCount; i++)
            {
                var point = poly.GetState_Vertex(i + 1).ToPoint();

                points[i] = point;
            }

            return points;
        }

        private bool IsPlaced(SCHInterfaces.IStraightPolygon poly)
        {
            // A polygon with no original object counts as not placed.
            return poly.GetState_Original()?.GetState_IsInContainer() ?? false;
        }

        /// <summary>
        /// Auto-close drawing needs at least four vertices, because DrawNormal copies the last four
        /// points.
        /// </summary>
        private bool HasAutoCloseSegments(SCHInterfaces.IStraightPolygon poly, int vertexCount)
        {
            return !IsCollapsed(poly) && vertexCount > 3;
        }

        protected virtual void DrawNormalBorder(ISchPainterContext context,
            PenInfo pen, Point[] points)
        {
            DrawPolygon(context, pen, points);
        }

        /// <summary>
        /// Returns early without an owner document. The opaque fill goes first so the border is
        /// drawn on top of it.
        /// </summary>
        protected virtual void DrawNormal(ISchPainterContext context,
                                          DrawObjectInfo drawObject,
                                          SCHInterfaces.IStraightPolygon poly,
                                          TLineStyle lineStyle,
                                          Color buttonColor)
        {
            if (context.DrawProperties.OwnerDocument == null) return;

            bool isCollapsed = IsCollapsed(poly);

            bool transparent = poly.GetState_Transparent();

            Point[] points = SetupVertexList(poly);

            Color areaColor = ColorManager.FromDelphiColor(poly.GetState_AreaColor());
            Color color = ColorManager.FromDelphiColor(poly.GetState_Color());
            TSize width = poly.GetState_LineWidth();

            BrushInfo brush;

            if (!transparent && !isCollapsed)
            {
                brush = GetBrushInfo(context, areaColor, false);
                FillPolygon(context, brush, points);
            }

            // While an unplaced polygon sits in an inverted group, the outline is split: the
            // leading part in the normal style and the last edges thin and solid.
            if (context.DrawGroup.Group.HasParent("InvertedObjects") &&
                !IsPlaced(poly) && HasAutoCloseSegments(poly, points.Length))
            {
                // With six points the first three (indices 0 to 2) are drawn as an open line,
                // ending at index 2 where the inverted part begins, so the two parts join.
                if (points.Length > 4)
                {
                    // A small line width is raised to medium for this leading part only.
                    var _width = width;
                    if (_width == TSize.eSmall)
                        _width = TSize.eMedium;

                    var selectedPoints = new Point[points.Length - 3];
                    System.Array.Copy(points, selectedPoints, selectedPoints.Length);

                    var selectedPen = GetPenInfo(context, color,
                        SchematicConstants.LineWidth[_width],
                        SchematicConstants.LineStyle[lineStyle],
                        1f);
                    DrawLines(context, selectedPen, selectedPoints);
                }

                // Takes the last four points plus points[0]; with six points that is indices 2, 3,
                // 4, 5 and then 0, closing the shape back to its start.
                Point[] invertedPoints = new Point[5];
                System.Array.Copy(points, points.Length - invertedPoints.Length + 1,
                    invertedPoints, 0, invertedPoints.Length - 1);

                invertedPoints[invertedPoints.Length - 1] = points[0];

                var invertedPen = GetPenInfo(context, color,
                    SchematicConstants.LineWidth[TSize.eSmall],
                    DashStyleInfo.Solid, 1f);
                DrawLines(context, invertedPen, invertedPoints);
            }
            else
            {
                // Outside the inverted case the area is filled again only when its colour differs
                // from the document background.
                Color docBackColor = context.DrawProperties.DocumentAreaColor;

                PenInfo pen = GetPenInfo(context, color,
                    SchematicConstants.LineWidth[width],
                    SchematicConstants.LineStyle[lineStyle], 1f);

                if (docBackColor != areaColor)
                {
                    Color transparentColor = areaColor;
                    // A transparent, non-collapsed polygon gets alpha 125, about half opacity.
                    if (transparent && !isCollapsed)
                        transparentColor = Color.FromArgb(125, transparentColor);

                    BrushInfo transparentBrush = GetBrushInfo(context, transparentColor, false);
                    
                    if (context.TransparentBackGroup != null)
                    {
                        string drawObjectGlobalId = drawObject.GetTransparentBackId(context);
                        IGeometryGroupContext groupContext;
                        // The fill goes into a per-object group keyed by its transparent-back id,
                        // and only when the call returns true.
                        if (context.Graphics.CreateOrFindEmptyGroup(
                            context.TransparentBackGroup, drawObjectGlobalId, out groupContext))
                        {
                            FillPolygon(context.CloneWithNewGroup(groupContext), transparentBrush, points);
                        }
                    }
                    else
                    {
                        FillPolygon(context, transparentBrush, points);
                    }
                }

                // The border is drawn last in this branch, after any fill.
                DrawNormalBorder(context, pen, points);
            }
        }

        /// <summary>
        /// Uses the same handle layout as HitTest: corners for four-vertex polygons, then every
        /// non-null edge centre.
        /// </summary>
        public override void DrawGraphicalHandles(
            DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is SCHInterfaces.IStraightPolygon poly)) return;

            var pen = GetGraphicalHandlePen(context);
            var brush = GetGraphicalHandleBrush(context, graphicalObject);

            Handles handles = GetHandles(graphicalObject, poly);
            if (IsSimple(poly))
            {
                DrawGraphicalHandle(context, handles.LocationLeftBottom, brush, pen);
                DrawGraphicalHandle(context, handles.LocationLeftTop, brush, pen);
                DrawGraphicalHandle(context, handles.LocationRightBottom, brush, pen);
                DrawGraphicalHandle(context, handles.LocationRightTop, brush, pen);
            }

            for (int i = 0; i < handles.SegmentCenters.Length; i++)
            {
                var center = handles.SegmentCenters[i];
                // Null slots are diagonal edges, which have no midpoint handle.
                if (center == null) continue;

                DrawGraphicalHandle(context, center.Item1, brush, pen);
            }
        }

        /// <summary>
        /// Handle checks apply only to a selected polygon, and the first match wins, so overlapping
        /// handles resolve in the order tested.
        /// </summary>
        public override THitTestResult HitTest(ISchPainterContext context,
            DrawObjectInfo graphObject, SCHInterfaces.ISCHHitTester hitTester, int x, int y)
        {
            if (!(graphObject.DrawObj is SCHInterfaces.IStraightPolygon poly))
                return THitTestResult.eHitTestOutside;

            if (poly.GetState_Selection())
            {
                Handles handles = GetHandles(graphObject, poly);
                // Corners are tested before edge centres, so a corner shadows a centre handle at
                // the same spot.
                if (IsSimple(poly))
                {
                    if (context.Settings.IsPointOnHandle(handles.LocationRightTop, x, y))
                        return THitTestResult.eHitTestTopRight;
                    if (context.Settings.IsPointOnHandle(handles.LocationLeftBottom, x, y))
                        return THitTestResult.eHitTestBottomLeft;
                    if (context.Settings.IsPointOnHandle(handles.LocationLeftTop, x, y))
                        return THitTestResult.eHitTestTopLeft;
                    if (context.Settings.IsPointOnHandle(handles.LocationRightBottom, x, y))
                        return THitTestResult.eHitTestBottomRight;
                }

                for (int i = 0; i < handles.SegmentCenters.Length; i++)
                {
                    var center = handles.SegmentCenters[i];
                    if (center == null) continue;

                    if (context.Settings.IsPointOnHandle(center.Item1, x, y))
                    {
                        // A vertical edge's handle reports CenterRight and a horizontal one
                        // CenterBottom, matching the flag set in GetHandles.
                        if (center.Item2)
                            return THitTestResult.eHitTestCenterRight;

                        return THitTestResult.eHitTestCenterBottom;
                    }
                }
            }

            // A miss on every handle falls through to the base polygon test.
            var hitResult = base.HitTest(context, graphObject, hitTester, x, y);

            // A point hit on the polygon is reported as a complete hit on the whole object.
            if (hitResult == THitTestResult.eHitTestPoint)
                return THitTestResult.eHitTestComplete;

            return hitResult;
        }

        /// <summary>
        /// Handle positions shared between drawing and hit testing; the corner locations are only
        /// filled in for four-vertex polygons.
        /// </summary>
        protected class Handles
        {
            public Point LocationRightTop
            {
                get; set;
            }
            public Point LocationLeftBottom
            {
                get; set;
            }
            public Point LocationLeftTop
            {
                get; set;
            }
            public Point LocationRightBottom
            {
                get; set;
            }
            /// <summary>
            /// One entry per edge: the midpoint and true for a vertical edge, false for a
            /// horizontal one, or null for a diagonal edge.
            /// </summary>
            public Tuple<Point, bool>[] SegmentCenters
            {
                get; set;
            }
        }
    }
}
