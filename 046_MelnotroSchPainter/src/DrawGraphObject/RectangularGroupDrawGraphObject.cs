/*
 * Draws and hit-tests the eight resize handles (four corners and four edge midpoints) of a
 * rectangular group, using NonAccessibleChildrenBounds as the rectangle.
 * PrepareGraphicalHandlesLocation computes the handle points once, and both DrawGraphicalHandles
 * and HitTest use it. Derived classes can override it to move the handles in both places together.
 * HitTest checks handles only while the object is selected and otherwise defers to the base class.
 */
using Melnotro.GeometryMaker;
using rt_basic;
using SCHInterfaces;
using System.Drawing;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// This is a drawing routine for all rectangular designators on a schematic sheet.
    /// </summary>
    public class RectangularGroupDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        /// <summary>
        /// Draws all eight handles with one brush and pen; the handle points come from the
        /// overridable PrepareGraphicalHandlesLocation, so what is drawn matches what HitTest
        /// tests.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var handles = PrepareGraphicalHandlesLocation(graphicalObject);

            var brushInfo = GetGraphicalHandleBrush(context, graphicalObject);
            var penInfo = GetGraphicalHandlePen(context);

            DrawGraphicalHandle(context, handles.LocationRightTop, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationLeftBottom, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationLeftTop, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationRightBottom, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationLeftMidY, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationRightMidY, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationMidXTop, brushInfo, penInfo);
            DrawGraphicalHandle(context, handles.LocationMidXBottom, brushInfo, penInfo);
        }

        /// <summary>
        /// Holds the eight handle points as a value type, computed fresh on each call from the
        /// current bounds.
        /// </summary>
        protected struct Handles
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

        /// <summary>
        /// The "Top" points use bounds.Bottom, the larger Y value, and the "Bottom" points use
        /// bounds.Top. Midpoints use integer division, so for Left 0 and Right 5 the middle X is 2.
        /// </summary>
        protected virtual Handles PrepareGraphicalHandlesLocation(DrawObjectInfo graphicalObject)
        {
            Rectangle bounds = graphicalObject.NonAccessibleChildrenBounds;
            return new Handles()
            {
                LocationRightTop = new Point(bounds.Right, bounds.Bottom),
                LocationLeftBottom = new Point(bounds.Left, bounds.Top),
                LocationLeftTop = new Point(bounds.Left, bounds.Bottom),
                LocationRightBottom = new Point(bounds.Right, bounds.Top),
                LocationLeftMidY = new Point(bounds.Left, (bounds.Bottom + bounds.Top) / 2),
                LocationRightMidY = new Point(bounds.Right, (bounds.Bottom + bounds.Top) / 2),
                LocationMidXTop = new Point((bounds.Left + bounds.Right) / 2, bounds.Bottom),
                LocationMidXBottom = new Point((bounds.Left + bounds.Right) / 2, bounds.Top)
            };
        }

        /// <summary>
        /// Returns DoesNotHit for objects that are not rectangular groups. For a selected group,
        /// the handles are tested in a fixed order and the first match wins, which decides the
        /// result when handles overlap on a very small rectangle. Each handle maps to its own
        /// ScreenSheetComponent result; if no handle matches, the base class hit test runs.
        /// </summary>
        public override Rt_Schematic.THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            if (!(graphObject.DrawObj is IRectangularGroup objRect))
                return THitTestResult.eHTR_DoesNotHit;

            if (graphObject.Selected)
            {
                var handles = PrepareGraphicalHandlesLocation(graphObject);

                if (context.Settings.IsPointOnHandle(handles.LocationRightTop, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent2;

                if (context.Settings.IsPointOnHandle(handles.LocationLeftBottom, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent4;

                if (context.Settings.IsPointOnHandle(handles.LocationLeftTop, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent1;

                if (context.Settings.IsPointOnHandle(handles.LocationRightBottom, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent3;

                if (context.Settings.IsPointOnHandle(handles.LocationLeftMidY, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent5;

                if (context.Settings.IsPointOnHandle(handles.LocationRightMidY, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent6;

                if (context.Settings.IsPointOnHandle(handles.LocationMidXTop, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent7;

                if (context.Settings.IsPointOnHandle(handles.LocationMidXBottom, x, y))
                    return THitTestResult.eHTR_ScreenSheetComponent8;


            }
            // Reached when the object is not selected or no handle was hit, so the body of the
            // group is hit-tested as usual.
            return base.HitTest(context, graphObject, hitTester, x, y);
        }
    }
}
