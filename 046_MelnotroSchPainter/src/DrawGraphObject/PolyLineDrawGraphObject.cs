/*
 * Draws a polyline's end decorations. After the base class draws the line itself, DoDraw takes the
 * first and last segments, turns each into an angle, and passes the end vertex, the angle and the
 * line's start or end shape to DrawLineShape. DrawLineShape builds the chosen shape as integer
 * points around the origin, with its tip on the +X axis. It sizes the shape from the pen width and
 * the shape-size coefficient, then rotates and translates it onto the vertex with one Matrix. Both
 * end shapes share one solid pen, whose colour and width come from the polyline.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class PolyLineDrawGraphObject : BasicPolyLineDrawGrpahObject
    {
        private void DrawLineShape(ISchPainterContext context, int x, int y, float angle, TLineShape shape, TSize shapeSize, TSize lineWidth, int penWidth,
                                   PenInfo pen)
        {
            var lw = penWidth;
            // A pen width of 0 falls back to the small line width, so the shape still gets a
            // non-zero size.
            if (lw == 0)
            {
                lw = SchematicConstants.LineWidth[TSize.eSmall];
            }

            // Matrix.Rotate prepends by default, so each point is first rotated by the angle in
            // degrees and then moved to (x, y).
            var matrix = new Matrix();
            matrix.Translate(x, y);
            matrix.Rotate(angle);

            // Example: lw 2 with a coefficient of 1 stays 2, so w is 4. All coordinates below are
            // integers, so every division truncates.
            lw = SchematicConstants.LineShapeSizeCoefs[shapeSize] * lw;
            var w = 2 * lw;
            Point[] pts;

            switch (shape)
            {
                case TLineShape.eArrows:
                    // Open arrowhead made of two strokes that meet at the vertex. With w = 4 the
                    // points before the transform are (-8, 2), (0, 0) and (-8, -2).
                    pts = new[]
                    {
                            new Point(-2 * w, 2 * w / 3),
                            new Point(0, 0),
                            new Point(-2 * w, -2 * w / 3)
                        };

                    matrix.TransformPoints(pts);

                    DrawLine(context, pen, pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
                    DrawLine(context, pen, pts[1].X, pts[1].Y, pts[2].X, pts[2].Y);
                    break;
                case TLineShape.eSolidArrow:
                    // Closed filled triangle whose tip sits 3*lw/2 past the vertex. The first
                    // point is repeated to close the outline, and the fill goes before the outline
                    // so the edge stays visible.
                    pts = new[]
                    {
                            new Point(3 * lw / 2, 0),
                            new Point(-2 * w, 2 * (w + lw) / 3),
                            new Point(-2 * w, -2 * (w + lw) / 3),
                            new Point(3 * lw / 2, 0)
                        };

                    matrix.TransformPoints(pts);
                    FillPolygon(context, GetBrushInfo(context, pen.Color, true), pts);
                    DrawPolygon(context, pen, pts);

                    break;
                case TLineShape.eTail:
                    // Two open chevrons: one from the vertex to (w, ±w/2) and one from (-w, 0) to
                    // (0, ±w/2). The four DrawLine calls below pair the points by index.
                    pts = new[]
                    {
                            new Point(0, 0),
                            new Point(w, w / 2),
                            new Point(w, -w / 2),
                            new Point(-w, 0),
                            new Point(0, w / 2),
                            new Point(0, -w / 2)
                        };

                    matrix.TransformPoints(pts);

                    DrawLine(context, pen, pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
                    DrawLine(context, pen, pts[0].X, pts[0].Y, pts[2].X, pts[2].Y);
                    DrawLine(context, pen, pts[3].X, pts[3].Y, pts[4].X, pts[4].Y);
                    DrawLine(context, pen, pts[3].X, pts[3].Y, pts[5].X, pts[5].Y);
                    break;
                case TLineShape.eSolidTail:
                    // Filled tail outline, closed by repeating (lw, 0) as the last point, then
                    // filled and outlined like the solid arrow.
                    pts = new[]
                    {
                            new Point(lw, 0),
                            new Point(w + lw, (w + lw) / 2),
                            new Point(0, (w + lw) / 2),
                            new Point(-w, 0),
                            new Point(0, -((w + lw) / 2)),
                            new Point(w + lw, -((w + lw) / 2)),
                            new Point(lw, 0)
                        };

                    matrix.TransformPoints(pts);
                    FillPolygon(context, GetBrushInfo(context, pen.Color, true), pts);
                    DrawPolygon(context, pen, pts);

                    break;
                case TLineShape.eCircle:
                    // The circle is placed at (x, y) directly, so the rotation does not matter and
                    // the matrix is not used.
                    DrawColoredCircle(context, x, y, lw, pen, GetBrushInfo(context, pen.Color, true));
                    break;
                case TLineShape.eSquare:
                    // Square with sides of 3*lw, centred on the vertex and closed by repeating the
                    // first corner. Any shape value without a case in this switch draws nothing.
                    pts = new[]
                    {
                            new Point(3 * lw / 2, 3 * lw / 2),
                            new Point(-3 * lw / 2, 3 * lw / 2),
                            new Point(-3 * lw / 2, -3 * lw / 2),
                            new Point(3 * lw / 2, -3 * lw / 2),
                            new Point(3 * lw / 2, 3 * lw / 2)
                        };

                    matrix.TransformPoints(pts);
                    FillPolygon(context, GetBrushInfo(context, pen.Color, true), pts);
                    DrawPolygon(context, pen, pts);

                    break;
            }
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // The base draws the line body first, so the end shapes are painted over it.
            base.DoDraw(graphicalObject, context);
            var line = graphicalObject.DrawObj as IPolyline;
            
            if (line == null)
            {
                return;
            }

            var vertices = line.GetState_VerticesCount();

            // Vertices are 1-based, and at least two are needed to get a direction for each end.
            if (vertices < 2)
            {
                return;
            }

            var c = ColorManager.FromDelphiColor(line.GetState_Color());
            TSize lw = line.GetState_LineWidth();
            var penWidth = SchematicConstants.LineWidth[lw];
            var pen = GetPenInfo(context, c, penWidth, DashStyleInfo.Solid, 1);
            Point pt1 = line.GetState_Vertex(1).ToPoint();
            Point pt2 = line.GetState_Vertex(2).ToPoint();
            // The start shape is anchored at vertex 1, and its angle arguments are in the reverse
            // order of the end-shape call below.
            var angle = Utils.GetAngleFromLocations(pt2, pt1);
            DrawLineShape(context, pt1.X, pt1.Y, angle, line.GetState_StartLineShape(), line.GetState_LineShapeSize(), lw, penWidth, pen);

            int h = 0;
            // If the last two vertices coincide, the final segment has no direction, so h moves to
            // the segment before it. Example: with 4 vertices where vertex 3 equals vertex 4, h =
            // 1, the angle is taken from vertex 2 to vertex 3, and the shape is anchored at vertex
            // 3.
            if (Utils.LocationsEqual(line.GetState_Vertex(vertices - 1), line.GetState_Vertex(vertices)))
            {
                h = 1;
            }
            pt1 = line.GetState_Vertex(vertices - h - 1).ToPoint();
            pt2 = line.GetState_Vertex(vertices - h).ToPoint();
            angle = Utils.GetAngleFromLocations(pt1, pt2);
            DrawLineShape(context, pt2.X, pt2.Y, angle, line.GetState_EndLineShape(), line.GetState_LineShapeSize(), lw, penWidth, pen);
        }
    }
}
