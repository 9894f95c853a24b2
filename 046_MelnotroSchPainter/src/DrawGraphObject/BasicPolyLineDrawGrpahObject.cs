using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes.Utility;
using System.Drawing;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class BasicPolyLineDrawGrpahObject : PolygonDrawGraphObject
    {
        /// <summary>
        /// The returned array is 0-based, while the polyline's vertices are read from index 1.
        /// </summary>
        private Point[] GetVertexPoints(SCHInterfaces.IBasicPolyline poly)
        {
            Point[] ar = new Point[poly.GetState_VerticesCount()];
            for (int i = 0; i < ar.Length; ++i)
            {
                rt_basic.TLocation loc = poly.GetState_Vertex(i + 1);
                ar[i].X = loc.X;
                ar[i].Y = loc.Y;
            }
            return ar;
        }
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var line = graphicalObject.DrawObj as SCHInterfaces.IBasicPolyline;
            if (line == null)
                return;
            Point[] points = GetVertexPoints(line);

            Color color = ColorManager.FromDelphiColor(line.GetState_Color());
            Melnotro.GeometryMaker.PenInfo pen = GetPenInfo(context, color, SchematicConstants.LineWidth[line.GetState_LineWidth()], Melnotro.GeometryMaker.DashStyleInfo.Solid);
            pen.DashStyle = SchematicConstants.LineStyle[line.GetState_LineStyle()];

            // With fewer than two vertices nothing is drawn.
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLine(context, pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);
            }
        }

        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var line = graphicalObject.DrawObj as SCHInterfaces.IBasicPolyline;
            if (line == null)
                return;

            Point[] p = GetVertexPoints(line);

            Melnotro.GeometryMaker.PenInfo guidePen = GetGuideLinePenInfo(context, graphicalObject);

            for(int i=0; i<p.Length-1; i++)
            {
                DrawLine(context, guidePen, p[i].X, p[i].Y, p[i+1].X, p[i+1].Y);
            }
        }
    }

}
