/*
 * Renders schematic polygons and supports editing them vertex by vertex. DoDraw copies the 1-based
 * vertices into a Point array. With three or more points it fills and outlines a polygon; with two
 * it draws a single line. DrawGraphicalHandles draws one handle per vertex, each with a brush
 * chosen by GetVertexSelectionState. HitTest sorts a click on a selected polygon into near a
 * segment end, on a segment, or on a vertex handle, and otherwise defers to the base class.
 * DrawError marks each edge between consecutive vertices with a zigzag.
 */
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class PolygonDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var poly = graphicalObject.DrawObj as IPolygon;

            if (poly == null)
            {
                return;
            }

            // GetState_Vertex is 1-based, so array slot i holds vertex i + 1.
            var points = new Point[poly.GetState_VerticesCount()];

            for (var i = 0; i < points.Length; i++)
            {
                TLocation l = poly.GetState_Vertex(i + 1);
                points[i].X = l.X;
                points[i].Y = l.Y;
            }

            var c = ColorManager.FromDelphiColor(poly.GetState_Color());
            var pen = GetPenInfo(context, c, SchematicConstants.LineWidth[poly.GetState_LineWidth()], DashStyleInfo.Solid, 1);
            
            // The pen is built solid, and then its dash style is replaced by the polygon's own
            // line style.
            pen.DashStyle = SchematicConstants.LineStyle[poly.GetState_LineStyle()];

            // Three or more points form an area and exactly two form a line; zero or one point
            // draws nothing.
            if (points.Length > 2)
            {
                // Fill the polygon if needed
                if (poly.GetState_IsSolid())
                {
                    Color fillColor = ColorManager.FromDelphiColor(poly.GetState_AreaColor());

                    if (poly.GetState_Transparent())
                    {
                        // Alpha 125 out of 255 keeps the area colour but lets drawing underneath
                        // show through at roughly half strength.
                        fillColor = Color.FromArgb(125, fillColor);
                    }

                    BrushInfo fillBrush = GetBrushInfo(context, fillColor, false);

                    FillPolygon(context, fillBrush, points);
                }

                // The outline goes after the fill so the fill cannot cover it.
                DrawPolygon(context, pen, points);
            }
            else if (points.Length == 2)
            {
                DrawLine(context, pen, points[0].X, points[0].Y, points[1].X, points[1].Y);
            }
        }

        protected override bool NeedDrawObjects(DrawObjectInfo grafObject)
        {
            return false;
        }

        /// <summary>
        /// Index 0 never counts as selected, so a selected-vertex index of 0 matches no vertex. A
        /// vertex matching either of the two selected indices gets VerticesSelected; every other
        /// vertex takes the whole object's selection state.
        /// </summary>
        private SelectionState GetVertexSelectionState(ISchPainterContext context, DrawObjectInfo grafObject, IPolygon poly, int index)
        {
            if (index != 0 && (index == poly.GetState_SelectedVertexIndex()))
            {
                return SelectionState.VerticesSelected;
            }

            if (index != 0 && (index == poly.GetState_SelectedVertexIndex2()))
            {
                return SelectionState.VerticesSelected;
            }

            return GetSelectionState(context, grafObject);
        }

        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Base handles are drawn first, and the per-vertex handles are painted on top of them.
            base.DrawGraphicalHandles(graphicalObject, context);

            var poly = graphicalObject.DrawObj as IPolygon;
            if (poly == null)
            {
                return;
            }

            PenInfo pen = GetGraphicalHandlePen(context);
            var vertexCount = poly.GetState_VerticesCount();
            for (var i = 1; i <= vertexCount; i++)
            {
                BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject, GetVertexSelectionState(context, graphicalObject, poly, i));
                TLocation l = poly.GetState_Vertex(i);
                DrawGraphicalHandle(context, new Point(l.X, l.Y), brush, pen);
            }
        }

        public override void DrawError(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var poly = graphicalObject.DrawObj as IPolygon;

            if (poly == null)
            {
                return;
            }

            var totalCount = poly.GetState_VerticesCount();
            Color errorColor = GetErrorColorForObject(graphicalObject, context);

            // Walks the n - 1 edges from vertex i to i + 1. No zigzag is drawn from the last
            // vertex back to the first.
            for (var i = 1; i < totalCount; i++)
            {
                TLocation location1 = poly.GetState_Vertex(i);
                TLocation location2 = poly.GetState_Vertex(i + 1);
                DrawZigZag(context, location1.X, location1.Y, location2.X, location2.Y, errorColor);
            }
        }

        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            var poly = graphObject.DrawObj as IPolygon;

            if (poly == null)
            {
                return THitTestResult.eHitTest_NoHit;
            }

            // Segment and vertex hits are only reported for a selected polygon; otherwise the base
            // class decides.
            if (poly.GetState_Selection())
            {                
                int vertexNum = poly.GetState_HitSegment(new TLocation { X = x, Y = y }, 300000);
                int verticesCount = poly.GetState_VerticesCount();

                // A valid segment number lies in 1..count-1 and names the segment from that vertex
                // to the next one.
                if (vertexNum > 0 &(vertexNum < verticesCount))
                {                   
                    Point point1 = poly.GetState_Vertex(vertexNum).ToPoint();
                    Point point2 = poly.GetState_Vertex(vertexNum + 1).ToPoint();
                    Point hitTestPoint = new Point(x, y);

                    var lineLength = Extensions.Utils.GetDistanceBetweenLocations(point1, point2);
                    var distanceBetween = Extensions.Utils.GetDistanceBetweenLocations(hitTestPoint, point1);
                    var distanceBetweenMirror = Extensions.Utils.GetDistanceBetweenLocations(hitTestPoint, point2);

                    // A click within a tenth of the segment length from either end counts as a
                    // vertex hit. Example: a 1000-unit segment has a 100-unit zone at each end. A
                    // click 50 units from point2 returns eHitTest_Vertex, while one at the
                    // midpoint returns eHitTest_LocationCircles_Handle.
                    if (distanceBetween < lineLength / 10 || distanceBetweenMirror < lineLength / 10)
                    {
                        return THitTestResult.eHitTest_Vertex;
                    }

                    return THitTestResult.eHitTest_LocationCircles_Handle;
                }

                // When no segment is hit, each vertex handle is tested in order and the first
                // match wins.
                for (var i = 1; i <= verticesCount; i++)
                {                    
                    if (context.Settings.IsPointOnHandle(poly.GetState_Vertex(i).ToPoint(), x, y))
                    {
                        return THitTestResult.eHitTest_Vertex;
                    }
                }
            }

            return base.HitTest(context, graphObject, hitTester, x, y);
        }
    }
}
