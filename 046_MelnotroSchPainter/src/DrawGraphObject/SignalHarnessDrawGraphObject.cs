/*
 * Paints signal harnesses as three layers: a wide translucent conduit, short slanted hatch marks
 * across it every 1000000 units, and a thin center line on top. DrawWireVertices builds the pens
 * through GetWirePens and walks the wire's vertices. At each crossover it breaks the polyline,
 * sends the pieces to DrawPolyLine and draws a raised bridge with DrawWireCrossOver. DrawPolyLine
 * sends each segment to a vertical, horizontal or diagonal routine, and all three draw conduit,
 * then hatch, then center line.
 */
using System;
using System.Collections.Generic;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using SCHInterfaces;
using Rt_Schematic;
using rt_util_gen;
using rt_util_obj;
using Rt_Util;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// This class is responsible for drawing SignalHarness objects.
    /// </summary>
    class SignalHarnessDrawGraphObject : BusDrawGraphObject
    {
        /// <summary>
        /// Marks start 200000 below the upper end, repeat every 1000000 and are 400000 tall each; a
        /// mark is drawn only if it ends before the lower end. A 2500000-long segment gets marks at
        /// 200000 and 1200000; the one at 2200000 would end at 2600000 and is skipped.
        /// </summary>
        private void DrawSignalHarnessVertical(ISchPainterContext context, Point p1, Point p2, PenInfo penLines, PenInfo hatchPen, PenInfo conduitPen)
        {
            double of1 = conduitPen.Width;
            double of2 = hatchPen.Width;

            DrawLine(context, conduitPen, p1.X, p1.Y, p2.X, p2.Y);

            // coordinates for hatch.
            int steps = 1000000;
            int p_up = Math.Min(p1.Y, p2.Y);
            int p_down = Math.Max(p1.Y, p2.Y);
            int p_x = p1.X;
            for (int i = (200000); i + 400000 < (p_down - p_up); i += steps)
            {
                // Each mark crosses from one side to the other at (conduit width - hatch width) /
                // 2 from the center, so the stroke's thick ends stay inside the conduit.
                DrawLine(context, hatchPen, p_x + of1 / 2.0 - of2 / 2.0, p_up + i, p_x - of1 / 2.0 + of2 / 2.0, p_up + i + 400000);
            }

            DrawLine(context, penLines, p1.X, p1.Y, p2.X, p2.Y);
        }
        /// <summary>
        /// Same scheme along X: marks start 200000 right of the left end, span 400000 in X and
        /// cross from one conduit side to the other.
        /// </summary>
        private void DrawSignalHarnessHorizontal(ISchPainterContext context, Point p1, Point p2, PenInfo penLines, PenInfo hatchPen, PenInfo conduitPen)
        {
            double of1 = conduitPen.Width;
            double of2 = hatchPen.Width;
            
            DrawLine(context, conduitPen, p1.X, p1.Y, p2.X, p2.Y);
            
            // coordinates for hatch.
            int steps = 1000000;
            int p_left = Math.Min(p1.X, p2.X);
            int p_right = Math.Max(p1.X, p2.X);

            int p_y = p1.Y;
            for (int i = 200000; i + 400000 < (p_right - p_left); i += steps)
            {
                DrawLine(context, hatchPen, p_left + i, p_y + of1 / 2.0 - of2 / 2.0, p_left + i + 400000, p_y - of1 / 2.0 + of2 / 2.0);
            }

            DrawLine(context, penLines, p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Works in line form y = a*x + b. p1.X never equals p2.X here, because DrawPolyLine sends
        /// equal X to the vertical routine first. angel is 1/sqrt(1+a²), the cosine of the slope
        /// angle. Stepping X by 1000000*angel and 400000*angel therefore gives the same spacing and
        /// mark length, measured along the segment, as the straight cases. For a = 1, angel ≈
        /// 0.7071, steps = 707106 and lineStep = 282842.
        /// </summary>
        private void DrawSignalHarnessDiagonal(ISchPainterContext context, Point p1, Point p2, PenInfo penLines, PenInfo hatchPen, PenInfo conduitPen)
        {
            double of1 = conduitPen.Width;
            double of2 = hatchPen.Width;
            
            DrawLine(context, conduitPen, p1.X, p1.Y, p2.X, p2.Y);

            int p_x_left = Math.Min(p1.X, p2.X);
            int p_x_right = Math.Max(p1.X, p2.X);

            int p_y_top = Math.Min(p1.Y, p2.Y);
            int p_y_down = Math.Max(p1.Y, p2.Y);

            double a = ((double)p1.Y - p2.Y) / ((double)p1.X - p2.X);
            int b = p1.Y - (int)(a * p1.X);

            double angel = 1 / Math.Sqrt(1 + a * a);

            int steps = (int)(1000000.0 * angel);

            // For near-vertical slopes steps truncates to 0 and the loop could not advance, so the
            // hatch is left out.
            if (steps > 0)
            {
                int lineStep = (int)(400000.0 * angel);
                double of3 = of1 / 2.0 - of2 / 2.0;

                // (yOf, dis) is of3 along the unit normal (-a, 1)*angel. Each mark starts on one
                // side of the line at X = i and ends on the other side at X = i + lineStep.
                int dis = (int)(of3 * angel);

                int yOf = (int)(-1.0 * a * dis);
                
                for (int i = p_x_left + lineStep; i < p_x_right; i += steps)
                {
                    int p_x1 = (int)((a) * (i)) + b;
                    int p_x1_dyn = i + yOf;
                    int p_y1_dyn = p_x1 + dis;
                    int p_x2_dyn = i + lineStep - yOf;
                    int p_y2_dyn = (int)((a) * (i + lineStep)) + b - dis;

                    // Marks whose ends leave the segment's bounding box, widened by of3, are
                    // dropped; this trims marks at the segment ends.
                    if (Math.Min(p_x1_dyn, p_x2_dyn) >= p_x_left - of3 && Math.Max(p_x1_dyn, p_x2_dyn) <= p_x_right + of3 &&
                        Math.Min(p_y1_dyn, p_y2_dyn) >= p_y_top - of3 && Math.Max(p_y1_dyn, p_y2_dyn) <= p_y_down + of3)
                    {
                        DrawLine(context, hatchPen, p_x1_dyn, p_y1_dyn, p_x2_dyn, p_y2_dyn);
                    }
                }
            }

            DrawLine(context, penLines, p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Integer average of R, G and B below 100: (30, 60, 90) averages 60 and counts as low,
        /// while (120, 120, 120) does not.
        /// </summary>
        bool IsLowColorIntensity(Color color)
        {
            return ((color.R + color.G + color.B) / 3) < 100;
        }

        /// <summary>
        /// The conduit takes the passed width and a lightened copy of the color at alpha 125. It is
        /// lightened by 90 for dark colors and by 30 otherwise. The center line uses the small line
        /// width at alpha 125, and hatch marks are 1.5 times as wide. Monochromatic mode darkens
        /// the line color by 70 and the hatch color by 30.
        /// </summary>
        protected override void GetWirePens(ISchPainterContext context, Color penColor, int penWidth, DashStyleInfo dash, out PenInfo linePen, out PenInfo hatchPen, out PenInfo conduitPen)
        {
            Color conduitColor = ColorManager.ApplyLight(penColor, IsLowColorIntensity(penColor) ? (byte)90 : (byte)30);
            conduitColor = Color.FromArgb(125, conduitColor);

            int conduitWidth = penWidth;
            int lineWidth = SchematicConstants.LineWidth[TSize.eSmall];
            int hatchWidth = lineWidth * 3 / 2;

            conduitPen = GetPenInfo(context, conduitColor, conduitWidth);

            Color lineColor = Color.FromArgb(125, penColor);

            if (context.Settings.PaintColorMode == TPaintColorMode.ePCM_Monochromatic)
            {
                linePen = GetPenInfo(context, ColorManager.ApplyDark(lineColor, 70), lineWidth);
                hatchPen = GetPenInfo(context, ColorManager.ApplyDark(lineColor, 30), hatchWidth);
                return;
            }
            
            linePen = GetPenInfo(context, lineColor, lineWidth);
            hatchPen = GetPenInfo(context, lineColor, hatchWidth);
        }

        /// <summary>
        /// Equal X is tested first, so a repeated point goes to the vertical routine with length 0
        /// and gets no marks.
        /// </summary>
        protected override void DrawPolyLine(ISchPainterContext context, Point[] points, PenInfo penLines, PenInfo hatchPen, PenInfo conduitPen)
        {
            for (int i = 1; i < points.Length; i++)
            {
                Point p1 = points[i - 1];
                Point p2 = points[i];
                if (p1.X == p2.X)
                {
                    // Vertical line
                    DrawSignalHarnessVertical(context, p1, p2, penLines, hatchPen, conduitPen);
                }
                else if (p1.Y == p2.Y)
                {
                    // Horizontal
                    DrawSignalHarnessHorizontal(context, p1, p2, penLines, hatchPen, conduitPen);
                }
                else
                {
                    // Diagonal
                    DrawSignalHarnessDiagonal(context, p1, p2, penLines, hatchPen, conduitPen);
                }
            }
        }

        /// <summary>
        /// Takes the min and max of each coordinate separately, so each result can mix both inputs:
        /// (5, 1) and (2, 8) give lowLoc (2, 1) and highLoc (5, 8).
        /// </summary>
        static void OrderLocationsLowerAndHigher(Point loc1, Point loc2, out Point highLoc, out Point lowLoc)
        {
            highLoc = new Point();
            lowLoc = new Point();

            if (loc1.X < loc2.X)
            {
                lowLoc.X = loc1.X;
                highLoc.X = loc2.X;
            }
            else
            {
                lowLoc.X = loc2.X;
                highLoc.X = loc1.X;
            }

            if (loc1.Y < loc2.Y)
            {
                lowLoc.Y = loc1.Y;
                highLoc.Y = loc2.Y;
            }
            else
            {
                lowLoc.Y = loc2.Y;
                highLoc.Y = loc1.Y;
            }
        }

        private void DrawWireCrossOver(ISchPainterContext context, Color color, Color docColor, Color shadowColor, TSize lineSize, PenInfo pen, Point overCenter, Point over1, Point over2)
        {
            Point included1;
            Point included2;

            // included1 gets the smaller coordinates and included2 the larger, whatever order
            // over1 and over2 arrive in.
            OrderLocationsLowerAndHigher(over1, over2, out included2, out included1);

            int busWidth = SchematicConstants.BusLineWidth[lineSize];
            int busWidthHalf = busWidth / 2;

            int visibleLine = 150000;

            Color bridgeShade = ColorManager.ApplyLight(color, 30);
            
            Point[] over = null;
            Point[] inc = null;
            // Horizontal crossing, 12 points. The outline runs along the upper edge (Y +
            // busWidthHalf) from 50000 before included1. It ramps up by visibleLine, 150000,
            // starting 100000 inside each end, to a flat top over overCenter.X ± 150000. It then
            // returns along the lower edge with the same bump. inc is the center line following
            // the bump.
            if (over1.Y == over2.Y)
            {
                over = new[] { new Point(included1.X - 50000, overCenter.Y + busWidthHalf), 
                               new Point(included1.X + 100000, overCenter.Y + busWidthHalf),
                               new Point(overCenter.X - visibleLine , overCenter.Y + busWidthHalf + visibleLine),
                               new Point(overCenter.X + visibleLine, overCenter.Y + busWidthHalf + visibleLine),
                               new Point(included2.X - 100000, overCenter.Y + busWidthHalf),
                               new Point(included2.X + 50000, overCenter.Y + busWidthHalf), 

                               new Point(included2.X + 50000, overCenter.Y - busWidthHalf), 
                               new Point(included2.X - 100000, overCenter.Y - busWidthHalf),               
                               new Point(overCenter.X + visibleLine, overCenter.Y - busWidthHalf + visibleLine),
                               new Point(overCenter.X - visibleLine, overCenter.Y - busWidthHalf + visibleLine),
                               new Point(included1.X + 100000, overCenter.Y - busWidthHalf), 
                               new Point(included1.X - 50000, overCenter.Y - busWidthHalf)
                };

                inc = new[]
                          {new Point(included1.X, included1.Y), 
                           new Point(included1.X + 100000, included1.Y), 
                           new Point(overCenter.X - visibleLine, overCenter.Y + visibleLine), 
                           new Point(overCenter.X + visibleLine, overCenter.Y + visibleLine),
                           new Point(included2.X - 100000, included2.Y),
                           new Point(included2.X, included2.Y)
                          };
            }
            else if (over1.X == over2.X)
            {
                over = new[] { new Point(overCenter.X + busWidthHalf, included2.Y + 50000), 
                               new Point(overCenter.X + busWidthHalf, included2.Y - 100000),
                               new Point(overCenter.X + busWidthHalf + visibleLine, overCenter.Y + visibleLine ),
                               new Point(overCenter.X + busWidthHalf + visibleLine, overCenter.Y - visibleLine),
                               new Point(overCenter.X + busWidthHalf, included1.Y + 100000),
                               new Point(overCenter.X + busWidthHalf, included1.Y - 50000),
                               
                               new Point(overCenter.X - busWidthHalf, included1.Y - 50000),
                               new Point(overCenter.X - busWidthHalf, included1.Y + 100000),
                               new Point(overCenter.X - busWidthHalf + visibleLine, overCenter.Y - visibleLine),
                               new Point(overCenter.X - busWidthHalf + visibleLine, overCenter.Y + visibleLine),

                               new Point(overCenter.X - busWidthHalf, included2.Y - 100000),
                               new Point(overCenter.X - busWidthHalf, included2.Y + 50000)
                };

                inc = new[]
                          {new Point(included1.X, included1.Y), 
                           new Point(included1.X, included1.Y + 100000), 
                           new Point(overCenter.X + visibleLine, overCenter.Y - visibleLine), 
                           new Point(overCenter.X + visibleLine, overCenter.Y + visibleLine),
                           new Point(included2.X, included2.Y - 100000),
                           new Point(included2.X, included2.Y)
                          };
            }

            if (over != null && inc != null)
            {
                // The arrays index the 12-point outline. over1Points is the bump between the ramp
                // starts, over2Points the flat top band and over4Points the ramp on the included2
                // side. over3Points is the area between the lower edge's bump and its straight
                // base.
                Point[] over1Points = new[] {over[1], over[2], over[3], over[4], over[7], over[8], over[9], over[10]};
                Point[] over2Points = { over[2], over[3], over[8], over[9] };
                Point[] over3Points = { over[7], over[8], over[9], over[10] };
                Point[] over4Points = { over[3], over[4], over[7], over[8] };

                // The document-color fill goes first to blank out what lies under the bridge.
                FillPolygon(context, GetBrushInfo(context, docColor, false), over1Points);

                // Color and monochromatic modes add translucent body, top, slope and shadow fills
                // before the center line. Other modes draw only the center line over the blanked
                // area.
                if (context.Settings.PaintColorMode == TPaintColorMode.ePCM_Color || context.Settings.PaintColorMode == TPaintColorMode.ePCM_Monochromatic)
                {
                    FillPolygon(context, GetBrushInfo(context, Color.FromArgb(125, bridgeShade), false), over);
                    FillPolygon(context, GetBrushInfo(context, Color.FromArgb(125, ColorManager.BridgeTopShade), false), over2Points);
                    FillPolygon(context, GetBrushInfo(context, Color.FromArgb(125, ColorManager.ShadowSlopeShade), false), over4Points);
                    FillPolygon(context, GetBrushInfo(context, Color.FromArgb(125, shadowColor), false), over3Points);
                    DrawLines(context, pen, inc);
                }
                else
                {
                    DrawLines(context, pen, inc);
                }
                
            }
            
        }

        /// <summary>
        /// docColor is the default sheet color unless the context has an owner document.
        /// shadowColor mixes the wire color with the shadow base and is then adjusted for this
        /// object.
        /// </summary>
        protected override void DrawWireVertices(ISchPainterContext context, DrawObjectInfo drawObject, IWire wire, int start, int stop, Color color)
        {
            Color docColor = ColorManager.SheetArea;
            if (context.DrawProperties.OwnerDocument != null)
            {
                docColor = context.DrawProperties.DocumentAreaColor;
            }
            Color shadowColor = ColorManager.ModifyColor(93, ColorManager.ColorSplit(color, ColorManager.ShadowBase, 0.2), docColor);
            shadowColor = DrawGraphObjectBase.GetDrawingColorForObject(drawObject, context, shadowColor, docColor);

            TSize lineSize = wire.GetState_LineWidth();

            int lineWidth;
            Color blackHatch;
            // Sets the bridge center-line pen. Color and monochromatic modes keep the wire's
            // width, and monochromatic also darkens the color by 70. Other modes use the small
            // width in black at alpha 125.
            switch (context.Settings.PaintColorMode)
            {
                case TPaintColorMode.ePCM_Color:
                    lineWidth = SchematicConstants.LineWidth[lineSize];
                    blackHatch = Color.FromArgb(125, color);
                    break;
                case TPaintColorMode.ePCM_Monochromatic:

                    blackHatch = Color.FromArgb(125, ColorManager.ApplyDark(color, 70));
                    lineWidth = SchematicConstants.LineWidth[lineSize];
                    break;
                default:
                    lineWidth = SchematicConstants.LineWidth[TSize.eSmall];
                    blackHatch = Color.FromArgb(125, Color.Black);
                    break;
            }

            int lineBusWidth = SchematicConstants.BusLineWidth[lineSize];

            PenInfo penLines;
            PenInfo hatchPen;
            PenInfo conduitPen;

            GetWirePens(context, color, lineBusWidth, SchematicConstants.LineStyle[wire.GetState_LineStyle()], out penLines, out hatchPen, out conduitPen);
            PenInfo blackHatchPen = GetPenInfo(context, blackHatch, lineWidth);

            // points starts at index 0 while i counts wire vertices from start, hence i - start.
            // Crossover indices within a segment start at 1.
            Point[] points = GetVertexRange(wire, start, stop - start + 1);
            ICrossOversArray crossOvers = wire.GetState_CrossOversArray();
            List<Point> selector = new List<Point>();

            // selector holds the current run of points. At each crossover the run ends at p1 and
            // is drawn, then the bridge is drawn, and the next run restarts at p2. A segment with
            // two crossovers gives: vertex to p1a, bridge, p2a to p1b, bridge, then p2b onward.
            for (int i = start; i <= stop; i++)
            {

                selector.Add(points[i - start]);

                int iCount = crossOvers.GetState_SegmentCrossOverCount(i);
                for (int crossOverIndex = 1; crossOverIndex <= iCount; crossOverIndex++)
                {
                    Point p = crossOvers.GetState_SegmentCrossOverAt(i, crossOverIndex).ToPoint();

                    Point p1;
                    Point p2;

                    GetCrossOverPointsFromSegment(p, points[i - start], points[i - start + 1], out p1, out p2, 500000);
                    selector.Add(p1);

                    DrawPolyLine(context, selector.ToArray(), penLines, hatchPen, conduitPen);

                    DrawWireCrossOver(context, color, docColor, shadowColor, lineSize, blackHatchPen, p, p1, p2);

                    selector.Clear();
                    selector.Add(p2);
                }
            }

            // The last run is closed with the final vertex of the range and drawn after the loop.
            selector.Add(points[points.Length - 1]);
            DrawPolyLine(context, selector.ToArray(), penLines, hatchPen, conduitPen);
        }
    }
}
