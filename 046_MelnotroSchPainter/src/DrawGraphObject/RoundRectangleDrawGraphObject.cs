/*
 * Extends the rectangle painter with rounded corners. DoDraw fills and outlines a rounded
 * rectangle using the object's X and Y corner radii, and this painter adds four radius handles
 * inset from the corners. DrawGraphicalHandles and HitTest both compute those four points through
 * this class's own PrepareGraphicalHandlesLocation. Both then defer to the rectangle base class,
 * which draws and tests its eight bounds handles.
 */
using System.Drawing;
using Melnotro.GeometryMaker;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class RoundRectangleDrawGraphObject : RectangleDrawGraphObject
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var roundRectangle = graphicalObject.DrawObj as IRoundRectangle;

            if (roundRectangle == null)
            {
                return;
            }

            Color color = ColorManager.FromDelphiColor(roundRectangle.GetState_Color());
            TLocation a = roundRectangle.GetState_Location();
            TLocation b = roundRectangle.GetState_Corner();
            
            // A shape with zero width or zero height has no area to round, so nothing is drawn.
            if (a.X == b.X || a.Y == b.Y)
            {
                return;
            }

            PenInfo pen = GetPenInfo(context, color, SchematicConstants.LineWidth[roundRectangle.GetState_LineWidth()], DashStyleInfo.Solid, 1);
            pen.DashStyle = SchematicConstants.LineStyle[roundRectangle.GetState_LineStyle()];

            // The corner radii are passed unchanged to both the fill and the outline.
            int rx = roundRectangle.GetState_CornerXRadius();
            int ry = roundRectangle.GetState_CornerYRadius();

            if (roundRectangle.GetState_IsSolid())
            {
                Color fillColor = ColorManager.FromDelphiColor(roundRectangle.GetState_AreaColor());
                if (roundRectangle.GetState_Transparent())
                {
                    fillColor = Color.FromArgb(125, fillColor);
                }

                BrushInfo fillBrush = GetBrushInfo(context, fillColor, false);
                // The fill comes before the outline so the border stays on top.
                FillRoundedRectangle(context, fillBrush, a.X, a.Y, b.X, b.Y, rx, ry);
            }

            DrawRoundedRectangle(context, pen, a.X, a.Y, b.X, b.Y, rx, ry);
        }

        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var roundRectangle = graphicalObject.DrawObj as IRoundRectangle;
            if (roundRectangle == null)
            {
                return;
            }

            Handles handles = PrepareGraphicalHandlesLocation(roundRectangle);

            BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo pen = GetGraphicalHandlePen(context);

            // The radius handles are drawn first. The base class then adds its eight handles,
            // which it places on NonAccessibleChildrenBounds rather than on Location and Corner.
            DrawGraphicalHandle(context, handles.LocationRoundLeftTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRoundLeftBottom, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRoundRightTop, brush, pen);
            DrawGraphicalHandle(context, handles.LocationRoundRightBottom, brush, pen);
            base.DrawGraphicalHandles(graphicalObject, context);
        }

        /// <summary>
        /// Each handle sits one radius in from a corner. Example: Location (0, 0), Corner (100, 50)
        /// and radii 10 and 5 give (10, 5), (10, 45), (90, 5) and (90, 45).
        /// </summary>
        private Handles PrepareGraphicalHandlesLocation(IRoundRectangle rectangle)
        {
            TLocation point1 = rectangle.GetState_Location();
            TLocation point2 = rectangle.GetState_Corner();
            int lx= rectangle.GetState_CornerXRadius();
            int ly = rectangle.GetState_CornerYRadius();
            return new Handles
            {
                LocationRoundLeftBottom = new Point(point1.X + lx, point2.Y - ly),
                LocationRoundLeftTop = new Point(point1.X+ lx, point1.Y + ly),
                LocationRoundRightBottom = new Point(point2.X - lx, point2.Y - ly),
                LocationRoundRightTop = new Point(point2.X - lx, point1.Y + ly)
            };
        }

        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        { 
            var rectangle = graphObject.DrawObj as IRoundRectangle;
            if (rectangle == null)
            {
                return THitTestResult.eHitTest_NoHit;
            }
                      
            // Radius handles are checked first, so they win over any bounds handle at the same
            // spot. When none matches, the base rectangle HitTest checks its eight handles.
            if (graphObject.Selected)
            {
                Handles handles = PrepareGraphicalHandlesLocation(rectangle);

                if (context.Settings.IsPointOnHandle(handles.LocationRoundLeftTop, x, y))
                {
                    return THitTestResult.eHitTest_TopRight_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationRoundLeftBottom, x, y))
                {
                    return THitTestResult.eHitTest_BottomLeft_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationRoundRightTop, x, y))
                {
                    return THitTestResult.eHitTest_TopLeft_Handle;
                }

                if (context.Settings.IsPointOnHandle(handles.LocationRoundRightBottom, x, y))
                {
                    return THitTestResult.eHitTest_BottomRight_Handle;
                }
            }

            return base.HitTest(context, graphObject, hitTester, x, y);
        }

        /// <summary>
        /// A separate type from the base class's private Handles struct; it holds only the four
        /// radius-handle points.
        /// </summary>
        private struct Handles
        {
            public Point LocationRoundLeftTop;
            public Point LocationRoundLeftBottom;
            public Point LocationRoundRightTop;
            public Point LocationRoundRightBottom;

        }
    }
}
