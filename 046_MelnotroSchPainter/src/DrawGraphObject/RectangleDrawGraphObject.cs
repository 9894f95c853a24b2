/*
 * Draws schematic rectangles and their eight resize handles, and maps clicks on those handles to
 * hit-test results. DoDraw fills the area when the rectangle is solid, then outlines it between
 * its location and corner points with mitred joins. The handle positions all come from one helper,
 * PrepareGraphicalHandlesLocation, which reads the object's NonAccessibleChildrenBounds. Drawing
 * and hit testing therefore use the same eight points. HitTest only looks at handles while the
 * object is selected, and otherwise falls back to the base class.
 */
using System.Drawing;
using Melnotro.GeometryMaker;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class RectangleDrawGraphObject : DrawGraphObjectBase
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var rectangle = graphicalObject.DrawObj as IRectangle;

            if (rectangle == null)
            {
                return;
            }

            var transparent = rectangle.GetState_Transparent();
            var color = ColorManager.FromDelphiColor(rectangle.GetState_Color());
            TLocation loc = rectangle.GetState_Location();
            TLocation corner = rectangle.GetState_Corner();

            // The pen is created solid, and then its dash style is taken from the rectangle's line
            // style.
            var pen = GetPenInfo(context, color, SchematicConstants.LineWidth[rectangle.GetState_LineWidth()], DashStyleInfo.Solid, 1);

            pen.DashStyle = SchematicConstants.LineStyle[rectangle.GetState_LineStyle()];
            // Miter joins keep the outline corners sharp rather than rounded or bevelled.
            pen.LineJoin = SharpDX.Direct2D1.LineJoin.Miter;

            if (rectangle.GetState_IsSolid())
            {
                Color fillColor = ColorManager.FromDelphiColor(rectangle.GetState_AreaColor());
                if (transparent)
                {
                    // A transparent fill uses alpha 125 of 255, about half opacity.
                    fillColor = Color.FromArgb(125, fillColor);
                }

                BrushInfo fillBrush = GetBrushInfo(context, fillColor, false);

                FillRectangle(context, fillBrush, loc.X, loc.Y, corner.X, corner.Y);
            }

            // The outline is drawn after the fill and whatever IsSolid says, so a non-solid
            // rectangle shows only its border.
            DrawRectangle(context, pen, loc.X, loc.Y, corner.X, corner.Y);
        }

        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Handles are drawn in the same order that HitTest checks them.
            Handles handles = PrepareGraphicalHandlesLocation(graphicalObject);
            BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo pen = GetGraphicalHandlePen(context);

            DrawGraphicalHandle(context, handles.LocationRightTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationLeftBottom, brush, pen);
            DrawGraphicalHandle(context, handles.LocationLeftTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRightBottom, brush, pen);
            DrawGraphicalHandle(context, handles.LocationLeftMidY, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRightMidY, brush, pen);
            DrawGraphicalHandle(context, handles.LocationMidXTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationMidXBottom, brush, pen);
        }

        /// <summary>
        /// Builds the four corners and the four edge midpoints of the bounds. Midpoints use integer
        /// division, so Top 0 and Bottom 101 give 50.
        /// </summary>
        private Handles PrepareGraphicalHandlesLocation(DrawObjectInfo graphicalObject)
        {
            Rectangle rect = graphicalObject.NonAccessibleChildrenBounds;

            return new Handles
            {
                LocationRightTop = new Point(rect.Right, rect.Bottom),
                LocationLeftBottom = new Point(rect.Left, rect.Top),
                LocationLeftTop = new Point(rect.Left, rect.Bottom),
                LocationRightBottom = new Point(rect.Right, rect.Top),
                LocationLeftMidY = new Point(rect.Left, (rect.Bottom + rect.Top) / 2),
                LocationRightMidY = new Point(rect.Right, (rect.Bottom + rect.Top) / 2),
                LocationMidXTop = new Point((rect.Left + rect.Right) / 2, rect.Bottom),
                LocationMidXBottom = new Point((rect.Left + rect.Right) / 2, rect.Top)
            };
        }

        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            var rectangle = graphObject.DrawObj as IRectangle;            
                       
            if (rectangle == null)
            {
                return THitTestResult.eHitTest_NoHit;
            }
                       
            // Handles can only be hit on a selected object; otherwise the base class decides.
            if (graphObject.Selected)
            {
                Handles handles = PrepareGraphicalHandlesLocation(graphObject);

                // The checks run in a fixed order and the first match wins, which settles the
                // result when handles overlap on a very small rectangle.
                if (context.Settings.IsPointOnHandle(handles.LocationRightTop, x, y))
                {
                    return THitTestResult.eHitTest_TopRight_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationLeftBottom, x, y))
                {
                    return THitTestResult.eHitTest_BottomLeft_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationLeftTop, x, y))
                {
                    return THitTestResult.eHitTest_TopLeft_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationRightBottom, x, y))
                {
                    return THitTestResult.eHitTest_BottomRight_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationLeftMidY, x, y))
                {
                    return THitTestResult.eHitTest_RightMiddle_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationRightMidY, x, y))
                {
                    return THitTestResult.eHitTest_LeftMiddle_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationMidXTop, x, y))
                {
                    return THitTestResult.eHitTest_BottomMiddle_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationMidXBottom, x, y))
                {
                    return THitTestResult.eHitTest_TopMiddle_Handle;
                }
            }

            return base.HitTest(context, graphObject, hitTester, x, y);
        }

        /// <summary>
        /// Holds the eight handle points, so drawing and hit testing share one calculation.
        /// </summary>
        private struct Handles
        {
            public Point LocationRightTop;
            public Point LocationLeftBottom;
            public Point LocationLeftTop;
            public Point LocationRightBottom;
            public Point LocationLeftMidY;
            public Point LocationRightMidY;
            public Point LocationMidXTop;
            public Point LocationMidXBottom;
        }
    }
}
