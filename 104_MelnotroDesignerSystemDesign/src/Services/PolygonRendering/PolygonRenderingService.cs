/*
 * Turns lists of line and arc segments into figures on a StreamGeometryWrapper, using the math
 * service to place points on circles. Each arc is given by a center, a radius and two angles. The
 * segment's own point decides which end of the arc the path enters from, and GetSweepAngle gives
 * the sweep between the two angles. GetArcPoints applies the same ordering of ends to return an
 * arc's start, end and middle points.
 */
using System.ComponentModel.Composition;
using System.Windows.Media;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using System;

namespace Melnotro.Designer.SystemDesign.Services.PolygonRendering
{
    [Export(typeof(IPolygonRenderingService))]
    class PolygonRenderingService : IPolygonRenderingService
    {
        [Import]
        private IMathService mathService;

        public void GetArcPoints(Point startPoint, Point center, double angle1, double angle2, double radius, out Point startArcPoint, out Point endArcPoint, out Point middleArcPoint)
        {
            // A full circle from 0 to 360 degrees puts all three returned points on the point at
            // angle 0.
            if (angle1 == 0 && angle2 == 360)
            {
                startArcPoint = mathService.EvaluateCircle(center, radius, 0);
                endArcPoint = startArcPoint;
                middleArcPoint = startArcPoint;
                return;
            }

            startArcPoint = mathService.EvaluateCircle(center, radius, angle1);
            endArcPoint = mathService.EvaluateCircle(center, radius, angle2);

            double linecoeff;
            double sweepCoeff;
            // Whichever arc end is nearer startPoint becomes startArcPoint, and the two ends are
            // swapped when needed.
            if (mathService.Distance(startPoint, startArcPoint) < mathService.Distance(startPoint, endArcPoint))
            {
                linecoeff = 1;
            }
            else
            {
                linecoeff = 1;
                var temp = startArcPoint;
                startArcPoint = endArcPoint;
                endArcPoint = temp;
            }

            var sweepAngle = GetSweepAngle(angle1, angle2);
            // The middle point lies half the sweep past angle1, whether or not the ends were
            // swapped. For angles 0 and 90 it falls at 45.
            sweepCoeff = angle1 + sweepAngle * linecoeff * 0.5;
            middleArcPoint = mathService.EvaluateCircle(center, radius, sweepCoeff);
        }


        public void RenderPolySegments(StreamGeometryWrapper wrapper, IEnumerable<DrawingPolySegment> segments, bool isClosed)
        {
            Point? start = null;
            Point? prev = null;
            var count = 0;
            var isWholeCircle = false;
            
            foreach (var seg in segments)
            {
                try
                {
                    var point = seg.Point;
                    // The first segment's point opens the figure. A leading Line segment therefore
                    // draws nothing, and a leading Arc starts from that point.
                    if (count == 0)
                    {
                        wrapper.BeginFigure(point, true, isClosed);
                        start = point;
                    }

                    if (seg.Kind == PolySegmentKind.Line && count > 0)
                    {
                        wrapper.LineTo(point, true, true);
                    }

                    else if (seg.Kind == PolySegmentKind.Arc)
                    {
                        var angle1 = seg.Angle1;
                        var angle2 = seg.Angle2;
                        var radius = seg.Radius;
                        var center = seg.Center;

                        var startArcPoint = mathService.EvaluateCircle(center, radius, angle1);
                        var endArcPoint = mathService.EvaluateCircle(center, radius, angle2);

                        var sweepDir = SweepDirection.Counterclockwise;
                        // If the segment point is nearer the angle1 end, the arc is drawn
                        // clockwise from it. Otherwise the ends are swapped and the arc is drawn
                        // counterclockwise.
                        if (mathService.Distance(point, startArcPoint) < mathService.Distance(point, endArcPoint))
                        {
                            sweepDir = SweepDirection.Clockwise;
                        }
                        else
                        {
                            sweepDir = SweepDirection.Counterclockwise;
                            var temp = startArcPoint;
                            startArcPoint = endArcPoint;
                            endArcPoint = temp;
                        }

                        // A straight joining line is added when the previous point is not already
                        // at the arc's start.
                        if (prev != null && mathService.AreCloseToEqual((Point)prev, startArcPoint) == false)
                        {
                            wrapper.LineTo(startArcPoint, true, true);
                        }

                        var sweepAngle = GetSweepAngle(seg.Angle1, seg.Angle2);
                        // A full sweep is drawn as a separate ellipse. The most recent such
                        // segment decides whether the closing line is skipped.
                        if (sweepAngle == 360 || sweepAngle == 0)
                        {
                            wrapper.AddEllipse(center, new Size(radius, radius), true);
                            isWholeCircle = sweepAngle == 360;
                        }
                        else
                        {

                            // Sweeps greater than 180 degrees are passed as large arcs.
                            wrapper.ArcTo(endArcPoint, radius, sweepAngle> 180, sweepDir, true);
                        }


                        // The arc's end becomes prev, so the next segment's joining line starts
                        // there.
                        point = endArcPoint;
                    }
                    prev = point;

                }
                finally
                {
                    count++;
                }
            }

            // Closed figures get an explicit line back to the first point, unless a whole circle
            // was drawn.
            if (start != null && isClosed && !isWholeCircle)
            {
                wrapper.LineTo((Point)start, true, true);
            }
        }

        /// <summary>
        /// Gives the sweep from angle1 to angle2 in degrees. Angles 0 and 90 give 90, and 90 and 0
        /// give 270. Angles 0 and 360, or two equal angles, give 360, because a zero fraction maps
        /// to a full turn.
        /// </summary>
        private double GetSweepAngle(double angle1, double angle2)
        {
            double sweepAngle = Math.Abs((360 + angle1 - angle2) / 360);
            sweepAngle = 360 - (sweepAngle - Math.Truncate(sweepAngle)) * 360;
            return sweepAngle;
        }
    }
}
