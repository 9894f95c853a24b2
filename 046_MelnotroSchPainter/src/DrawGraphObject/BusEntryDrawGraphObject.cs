using System.Drawing;
using Melnotro.Dxp.Interfaces;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class BusEntryDrawGraphObject : LineDrawGraphObject
    {
        private struct Handles
        {
            public Point LocationStart;
            public Point LocationEnd;
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // The base line is drawn first, and the underline highlight goes into a separate
            // transparent background group.
            base.DoDraw(graphicalObject, context);

            var line = graphicalObject.DrawObj as IBusEntry;
            if (line == null)
                return;

            uint underlineColor = context.DrawProperties.OwnerDocument.Get_UnderlineColorForDrawing(line);
            if ((underlineColor != 0) && (context.TransparentBackGroup != null))
            {
                string transparentBackId = graphicalObject.GetTransparentBackId(context);
                IGeometryGroupContext geometryGroup;
                if (context.Graphics.CreateOrFindEmptyGroup(context.TransparentBackGroup, transparentBackId, out geometryGroup))
                {
                    Color drawColor = GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(underlineColor), context.DrawProperties.DocumentAreaColor);
                    drawColor = Color.FromArgb(125, drawColor);
                    // Alpha 125 gives a half-transparent highlight, 166666 wider than the entry's
                    // own line.
                    PenInfo pen = GetPenInfo(context, drawColor, SchematicConstants.LineWidth[line.GetState_LineWidth()] + 166666, DashStyleInfo.Solid);
                    TLocation start = line.GetState_Location();
                    TLocation end = line.GetState_Corner();
                    DrawLine(context.CloneWithNewGroup(geometryGroup), pen, start.X, start.Y, end.X, end.Y);
                }

            }
        }

        /// <summary>
        /// Shows one handle at the midpoint of the entry instead of one handle at each end. The
        /// midpoint uses integer division.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var line = graphicalObject.DrawObj as ISchLine;

            if (line == null)
                return;

            BusEntryDrawGraphObject.Handles handles = PrepareGraphicalHandlesLocation(line);
            BrushInfo brush = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo pen = GetGraphicalHandlePen(context);

            Point HandleCenter = new Point((handles.LocationStart.X + handles.LocationEnd.X) / 2, (handles.LocationStart.Y + handles.LocationEnd.Y) / 2);
            DrawGraphicalHandle(context, HandleCenter, brush, pen);
        }

        private BusEntryDrawGraphObject.Handles PrepareGraphicalHandlesLocation(ISchLine line)
        {
            TLocation loc = line.GetState_Location();
            TLocation cor = line.GetState_Corner();

            var handles = new Handles
            {
                LocationStart = new Point(loc.X, loc.Y),
                LocationEnd = new Point(cor.X, cor.Y),                
            };

            return handles;
        }
    }
}
