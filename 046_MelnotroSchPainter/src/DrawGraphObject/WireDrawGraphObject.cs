using System.Collections.Generic;
using System.Drawing;
using Melnotro.Edp.Classes.Utility;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using SCHInterfaces;
using System;
using System.Linq;
using Melnotro.Dxp.Interfaces;
using rt_basic;
using Rt_Graphics;
using Rt_Schematic;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class WireDrawGraphObject : BasicPolyLineDrawGrpahObject
    {
        /// <summary>
        /// By default all three pens are the same pen. Subclasses can override this to give
        /// hatching and conduit lines their own pens.
        /// </summary>
        protected virtual void GetWirePens(ISchPainterContext context, Color penColor, int penWidth,
        DashStyleInfo dash, out PenInfo linePen, out PenInfo hatchPen, out PenInfo conduitPen)
        {
            linePen = GetPenInfo(context, penColor, penWidth, dash);
            conduitPen = linePen;
            hatchPen = linePen;
        }

        /// <summary>
        /// Reads count vertices starting at index. Callers pass 1-based indices, as the wire's
        /// vertex accessors use them.
        /// </summary>
        protected Point[] GetVertexRange(IWire wire, int index, int count)
        {
            var line = new Point[count];
            wire.GetState_VerticesCount();
            for (int i = 0; i < count; i++)
            {
                TLocation loc = wire.GetState_Vertex(index + i);
                line[i] = new Point(loc.X, loc.Y);
            }

            return line;
        }

        private Color GetSegmentColor(ISchPainterContext context, IWire wire, int index, Color color,
        Color areaColor)
        {
            if (wire.GetState_CompilationMaskedSegment(index))
                return ColorManager.GetCompilationMaskedColor(areaColor);

            return color;
        }

        /// <summary>
        /// Works out the entry and exit points of a crossover gap at offset on either side of
        /// overCenter, ordered along the segment direction. Only horizontal or vertical segments
        /// get a gap. A diagonal segment returns its own endpoints, so no gap is made.
        /// </summary>
        protected void GetCrossOverPointsFromSegment(
        Point overCenter, Point vertex1, Point vertex2,
            out Point over1, out Point over2, int offset)
        {
            if (vertex1.X == vertex2.X)
            {
                int signy = Math.Sign(vertex2.Y - vertex1.Y);
                over1 = new Point(vertex1.X, overCenter.Y - offset * signy);
                over2 = new Point(vertex1.X, overCenter.Y + offset * signy);
                return;
            }
            if (vertex1.Y == vertex2.Y)
            {
                int signx = Math.Sign(vertex2.X - vertex1.X);
                over1 = new Point(overCenter.X - offset * signx, vertex1.Y);
                over2 = new Point(overCenter.X + offset * signx, vertex1.Y);
                return;
            }

            over1 = vertex1;
            over2 = vertex2;
        }

        /// <summary>
        /// Draws a half-circle hump over the gap. The start angle depends on whether the segment is
        /// vertical or horizontal, and a diagonal segment gets no arc. The 300000 radius matches
        /// the 3 * 100000 gap offset used by the caller.
        /// </summary>
        protected void DrawCrossOver(ISchPainterContext context, PenInfo pen, Point overCenter,
        Point over1, Point over2)
        {
            if (over1.X == over2.X)
            {
                DrawArc(context, pen, overCenter.X, overCenter.Y, 300000, 300000, 270f, 90f);
                return;
            }

            if (over1.Y == over2.Y)
            {
                DrawArc(context, pen, overCenter.X, overCenter.Y, 300000, 300000, 0f, 180f);
            }
        }

        /// <summary>
        /// Buses and wires look up their line width in different tables. The crossover hump always
        /// uses the plain wire width and a solid line.
        /// </summary>
        protected virtual void DrawWireVertices(ISchPainterContext context,
        DrawObjectInfo drawObject, IWire wire, int start, int stop, Color color)
        {
            Dictionary<TSize, int> linewidthes;
            if (drawObject.ObjectId == TObjectId.eBus)
                linewidthes = SchematicConstants.BusLineWidth;
            else
                linewidthes = SchematicConstants.LineWidth;

            var lw = linewidthes[wire.GetState_LineWidth()];
            PenInfo penLines, hatchPen, conduitPen;
            GetWirePens(context, color, lw, SchematicConstants.LineStyle[wire.GetState_LineStyle()], out penLines, out hatchPen, out conduitPen);

            int basicLineWidth = SchematicConstants.LineWidth[wire.GetState_LineWidth()];
            PenInfo crossoverPen = GetPenInfo(context, color, basicLineWidth, DashStyleInfo.Solid);

            const int OverOffset = 3 * 100000;
            Point[] points = GetVertexRange(wire, start, stop - start + 1);

            ICrossOversArray oversArray = wire.GetState_CrossOversArray();
            List<Point> polyline = new List<Point>();
            // Each crossover ends the current polyline at the gap entry, draws the hump, and
            // starts a new polyline at the gap exit. Crossovers are assumed to be listed in order
            // along the segment.
            for (int i = start; i < stop; ++i)
            {
                polyline.Add(points[i - start]);
                int overCount = oversArray.GetState_SegmentCrossOverCount(i);
                // Crossover indices on a segment are 1-based.
                for (int j = 1; j <= overCount; j++)
                {
                    Point overPoint = oversArray.GetState_SegmentCrossOverAt(i, j).ToPoint();
                    Point over1, over2;
                    GetCrossOverPointsFromSegment(overPoint, points[i - start], points[i - start + 1], out over1, out over2, OverOffset);
                    polyline.Add(over1);
                    DrawPolyLine(context, polyline.ToArray(), penLines, hatchPen, conduitPen);
                    DrawCrossOver(context, crossoverPen, overPoint, over1, over2);
                    polyline.Clear();
                    polyline.Add(over2);
                }
            }
            // The last vertex closes whatever polyline is still open after the final crossover.
            polyline.Add(points[points.Length - 1]);
            DrawPolyLine(context, polyline.ToArray(), penLines, hatchPen, conduitPen);
        }

        /// <summary>
        /// Splits the wire into runs where the compilation-masked flag stays the same, and draws
        /// each run in one colour. Neighbouring runs share their boundary vertex.
        /// </summary>
        protected void DrawNormal(DrawObjectInfo graphicalObject, IWire wire, ISchPainterContext context)
        {
            Color areaColor = context.DrawProperties.DocumentAreaColor;
            Color color = ColorManager.FromDelphiColor(wire.GetState_Color());

            int nodecount = wire.GetState_VerticesCount();
            if (nodecount == 0)
                return;

            int start_i = 1, stop_i = 1;
            Color previous_color = GetSegmentColor(context, wire, 1, color, areaColor);
            for (int i = 1; i < nodecount; ++i)
            {
                // The segment at i+1 is read for i up to nodecount-1.
                if (wire.GetState_CompilationMaskedSegment(i) != wire.GetState_CompilationMaskedSegment(i + 1))
                {
                    stop_i = i + 1;
                    DrawWireVertices(context, graphicalObject, wire, start_i, stop_i, previous_color);
                    start_i = stop_i;
                    previous_color = GetSegmentColor(context, wire, stop_i, color, areaColor);
                }
            }

            stop_i = nodecount;
            DrawWireVertices(context, graphicalObject, wire, start_i, stop_i, previous_color);
        }

        protected virtual void DrawPolyLine(ISchPainterContext context, Point[] points,
        PenInfo penLines, PenInfo hatchPen, PenInfo conduitPen)
        {
            DrawLines(context, penLines, points);
        }

        /// <summary>
        /// Used while the end point is being edited. The vertices before the last two are drawn
        /// normally, and the look-ahead part is drawn with thin pens. Fewer than three vertices, or
        /// any other placement mode, falls back to the base polyline drawing.
        /// </summary>
        protected void DrawWireWithLookAhead(DrawObjectInfo obj, IWire wire, ISchPainterContext context)
        {
            TLinePlaceMode modeHand = context.WireManager.GetState_PlacementMode();

            var nodecount = wire.GetState_VerticesCount();
            if ((nodecount > 2))
            {
                Color color = ColorManager.FromDelphiColor(wire.GetState_Color());
                int lw = (SchematicConstants.LineWidth[wire.GetState_LineWidth()]);

                if (modeHand == TLinePlaceMode.eNeg45hv || modeHand == TLinePlaceMode.esemicircle ||
                    modeHand == TLinePlaceMode.eUneg45hv || modeHand == TLinePlaceMode.eUsemicircle)
                {
                    // This range stops at vertex nodecount-2. The line from there to vertex
                    // nodecount-1 is drawn separately.
                    Point[] arr = GetVertexRange(wire, 1, nodecount - 2);
                    PenInfo penLines, hatchPen, conduitPen;
                    GetWirePens(context, color, lw, SchematicConstants.LineStyle[wire.GetState_LineStyle()], out penLines, out hatchPen, out conduitPen);
                    DrawPolyLine(context, arr, penLines, hatchPen, conduitPen);
                    Point[] arr2 = GetVertexRange(wire, nodecount - 1, 2);

                    var pen = GetPenInfo(context, color, 0, DashStyleInfo.Solid);
                    DrawLine(context, pen, arr[arr.Length - 1].X,arr[arr.Length - 1].Y,
                            arr2[0].X, arr2[0].Y);
                    //segments of 45 degree lines are drawn in dashed mode
                    PenInfo pen45 = GetPenInfo(context, color, 1, DashStyleInfo.Dash);
                    DrawLine(context, pen45, arr2[0].X, arr2[0].Y, arr2[1].X, arr2[1].Y);
                    return;
                }
                if (modeHand == TLinePlaceMode.emanhattan)
                {
                    Point[] arr = GetVertexRange(wire, 1, nodecount - 2);
                    PenInfo penLines, hatchPen, conduitPen;
                    GetWirePens(context, color, lw, SchematicConstants.LineStyle[wire.GetState_LineStyle()], out penLines, out hatchPen, out conduitPen);
                    DrawPolyLine(context, arr, penLines, hatchPen, conduitPen);
                    // Manhattan mode has only the one thin look-ahead line to vertex nodecount-1.
                    Point[] arr2 = GetVertexRange(wire, nodecount - 1, 1);

                    var pen = GetPenInfo(context, color, 0, DashStyleInfo.Solid);
                    DrawLine(context, pen, arr[arr.Length - 1].X,arr[arr.Length - 1].Y,
                            arr2[0].X, arr2[0].Y);
                    return;
                }
            }
            base.DoDraw(obj, context);
        }

        protected void DrawUnderlined(ISchPainterContext context, DrawObjectInfo drawObject,
        IWire wire, Color color, int thickness)
        {
            Color color_from_algorithm = DrawGraphObjectBase.GetDrawingColorForObject(drawObject, context, color);
            // Alpha 125 makes the highlight about half transparent, so the wire stays visible
            // under it.
            Color color_for_transparency = Color.FromArgb(125, color_from_algorithm);
            PenInfo mainPen, hatchPen, conduitPen;
            GetWirePens(context, color_for_transparency, thickness, DashStyleInfo.Solid, out mainPen, out hatchPen, out conduitPen);
            Point[] points = GetVertexRange(wire, 1, wire.GetState_VerticesCount());
            DrawPolyLine(context, points, mainPen, hatchPen, conduitPen);
        }

        private void DrawUnderLineWire(DrawObjectInfo drawObject, IWire wire, ISchPainterContext context)
        {
            uint underlineColor = context.DrawProperties.OwnerDocument.Get_UnderlineColorForDrawing(wire);
            // A colour of 0 means no underline. The highlight is drawn only when a transparent
            // background group exists.
            if ((underlineColor != 0) && (context.TransparentBackGroup != null))
            {
                string transparentBackId = drawObject.GetTransparentBackId(context);
                IGeometryGroupContext geometryGroup;
                if (context.Graphics.CreateOrFindEmptyGroup(context.TransparentBackGroup, transparentBackId, out geometryGroup))
                {
                    // The highlight is at least 500000 wide and always 166666 wider than the
                    // wire's own line width.
                    int widthOfLine_for_transparency = Math.Max(500000, SchematicConstants.LineWidth[wire.GetState_LineWidth()] + 166666);
                    ISchPainterContext ctxt = context.CloneWithNewGroup(geometryGroup);
                    DrawUnderlined(ctxt, drawObject, wire, ColorManager.FromDelphiColor(underlineColor), widthOfLine_for_transparency);
                }
            }
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var wire = graphicalObject.DrawObj as IWire;
            if (wire == null)
                return;

            if (context.DrawProperties.OwnerDocument == null)
                return;

            int nodecount = wire.GetState_VerticesCount();
            // An auto-wire draws its final segment dotted, as a preview. With exactly two vertices
            // the whole wire is that dotted line.
            if (wire.GetState_AutoWire())
            {
                Color color = ColorManager.FromDelphiColor(wire.GetState_Color());
                int lw = (SchematicConstants.LineWidth[wire.GetState_LineWidth()]);
                if (nodecount == 1)
                    return;
                if (nodecount == 2)
                {
                    var crossPen = GetPenInfo(context, color, lw, DashStyleInfo.Dot);
                    Point[] arr2 = GetVertexRange(wire, 1, 2);
                    DrawLine(context, crossPen, arr2[0].X, arr2[0].Y, arr2[1].X,
                            arr2[1].Y);
                }
                else
                {
                    Point[] arr = GetVertexRange(wire, 1, nodecount - 2);

                    PenInfo penLines, hatchPen, conduitPen;
                    GetWirePens(context, color, lw, SchematicConstants.LineStyle[wire.GetState_LineStyle()], out penLines, out hatchPen, out conduitPen);
                    DrawPolyLine(context, arr, penLines, hatchPen, conduitPen);
                    Point[] arr2 = GetVertexRange(wire, nodecount - 2, 2);
                    GetWirePens(context, color, lw, DashStyleInfo.Dot, out penLines, out hatchPen, out conduitPen);
                    DrawPolyLine(context, arr2, penLines, hatchPen, conduitPen);
                }
            }
            else if (nodecount > 1) //generic wire
            {
                if (wire.GetState_EditingEndPoint())
                {
                    DrawWireWithLookAhead(graphicalObject, wire, context);
                }
                else
                {
                    DrawNormal(graphicalObject, wire, context);
                }
            }
            // The underline and virtual parameters are drawn for every wire, including ones
            // skipped above for having too few vertices.
            DrawUnderLineWire(graphicalObject, wire, context);
            DrawGraphObjectBase.DrawVirtualParameters(wire as ISchVirtualParametersContainer, context);
        }

        protected override bool NeedDrawObjects(DrawObjectInfo grafObject)
        {
            if (grafObject == null)
                return false;
            return grafObject.DrawObj.ObjectsCount() > 0;
        }

        public override void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
        }
    }
}
