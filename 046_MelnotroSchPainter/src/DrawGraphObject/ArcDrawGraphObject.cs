using System.Drawing;
using Melnotro.Dxp.Interfaces;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class ArcDrawGraphObject : DrawGraphObjectBase
    {
        private struct Handles
        {
            public Point EndAngleLocation;
            public Point StartAngleLocation;
            public Point RadiusLocation;
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var arc = graphicalObject.DrawObj as IArc;
            if (arc == null)
                return;

            // Both angles are normalized before the full-circle check, so equal or 0/360 pairs
            // count as a whole circle.
            float sa = GeometryUtils.NormalizeAngle((float)arc.GetState_StartAngle());
            float ea = GeometryUtils.NormalizeAngle((float)arc.GetState_EndAngle());
            TLocation loc = arc.GetState_Location();
            var radius = arc.GetState_Radius();
            Color color = ColorManager.FromDelphiColor(arc.GetState_Color());
            PenInfo pen = GetPenInfo(context, color, SchematicConstants.LineWidth[arc.GetState_LineWidth()], DashStyleInfo.Solid);

            // For a whole circle, the circle is drawn and then the arc is drawn as well, because
            // there is no else branch.
            if (sa == ea || (sa == 0 && ea == 360) || (ea == 0 && sa == 360)) //whole circle
            {
                DrawCircle(context, pen, loc.X, loc.Y, radius);
            }
            DrawArc(context, pen, loc.X, loc.Y, radius, radius, sa, ea);
        }

        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var arc = graphicalObject.DrawObj as IArc;
            if (arc == null)
                return;

            Handles handles = PrepareGraphicalHandlesLocation(arc);
            BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo pen = GetGraphicalHandlePen(context);

            DrawGraphicalHandle(context, handles.EndAngleLocation, brush, pen);
            DrawGraphicalHandle(context, handles.RadiusLocation, brush, pen);
            DrawGraphicalHandle(context, handles.StartAngleLocation, brush, pen);
        }

        /// <summary>
        /// Places handles at the start angle, the end angle and the middle angle on the
        /// circumference. The angles are taken as stored, not normalized.
        /// </summary>
        private Handles PrepareGraphicalHandlesLocation(IArc arc)
        {
            float startAngle = (float)arc.GetState_StartAngle();
            float endAngle = (float)arc.GetState_EndAngle();
            float middleAngle = Utils.MiddleAngle(startAngle, endAngle);

            TLocation loc = arc.GetState_Location();
            int radius = arc.GetState_Radius();

            var handles = new Handles
            {
                EndAngleLocation = GeometryUtils.GetPointFromAngle(loc.X, loc.Y, radius, endAngle),
                StartAngleLocation = GeometryUtils.GetPointFromAngle(loc.X, loc.Y, radius, startAngle),
                RadiusLocation = GeometryUtils.GetPointFromAngle(loc.X, loc.Y, radius, middleAngle)
            };

            return handles;
        }

        public override Rt_Schematic.THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            var arc = graphObject.DrawObj as IArc;
            if (arc == null)
                return THitTestResult.eDontKnow;

            // Handles are only tested when the arc is selected. They are checked in order end,
            // start, radius, so where handles overlap the end-angle handle wins.
            if (graphObject.Selected)
            {
                var handles = PrepareGraphicalHandlesLocation(arc);

                if (context.Settings.IsPointOnHandle(handles.EndAngleLocation, x, y))
                    return THitTestResult.eHitEndAngleHandle;
                if (context.Settings.IsPointOnHandle(handles.StartAngleLocation, x, y))
                    return THitTestResult.eHitStartAngleHandle;
                if (context.Settings.IsPointOnHandle(handles.RadiusLocation, x, y))
                    return THitTestResult.eHitRadiusHandle;
            }

            return base.HitTest(context, graphObject, hitTester, x, y);
        }

        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var arc = graphicalObject.DrawObj as IArc;
            if (arc == null)
                return;

            float startAngle = (float)arc.GetState_StartAngle();
            float endAngle = (float)arc.GetState_EndAngle();
            TLocation loc = arc.GetState_Location();
            int radius = arc.GetState_Radius();

            Point StartPoint = GeometryUtils.GetPointFromAngle(loc.X, loc.Y, radius, startAngle);

            PenInfo guidePen = GetGuideLinePenInfo(context, graphicalObject);

            DrawLine(context, guidePen, loc.X, loc.Y, StartPoint.X, StartPoint.Y);

            // When the start and end angles are equal, only one radius line is drawn and no arc is
            // drawn.
            if (startAngle != endAngle)
            {
                Point point = GeometryUtils.GetPointFromAngle(loc.X, loc.Y, radius, endAngle);
                DrawLine(context, guidePen, loc.X, loc.Y, point.X, point.Y);
                // Start and end are swapped here, unlike in DoDraw, so the guide arc covers the
                // other part of the circle.
                DrawArc(context, guidePen, loc.X, loc.Y, radius, radius, endAngle, startAngle);
            }

        }
    }
}
