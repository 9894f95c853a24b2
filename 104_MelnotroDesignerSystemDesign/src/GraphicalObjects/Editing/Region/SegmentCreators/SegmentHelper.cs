/*
 * Geometry helpers for region segments. They convert an arc segment to and from an IArcFigure, fit
 * a corner arc of a given radius between two legs, find the corner of a 45-degree two-leg path,
 * and test whether a point lies on an arc. The corner-fitting overload for DrawingPolySegment
 * creates a new ArcFigure, fills it with the IArcFigure overload and copies it back through
 * UpdateByArcFigure. That way segments and figures share one calculation.
 */
using System;
using System.Linq;
using System.Windows;

using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    public static class SegmentHelper
    {
        /// <summary>
        /// Distance tolerance. SquareEpsilon is its square and is used for the angle-range test in
        /// IsPointOnArc.
        /// </summary>
        public const double Epsilon = 1e-4;

        public const double SquareEpsilon = 1e-8;

        public static readonly Vector Normal = new Vector(1, 0);

        public static IArcFigure ToArcFigure(this DrawingPolySegment arcSegment,IPolygonRenderingService polygonRenderingHelper)
        {
            Point startPoint;
            Point endPoint;
            Point middlePoint;

            // The rendering service derives the arc's two ends and middle from the stored angles.
            // The start and end angles are then measured again from the center.
            polygonRenderingHelper.GetArcPoints(arcSegment.Point,
                arcSegment.Center, arcSegment.Angle1, arcSegment.Angle2, arcSegment.Radius,
                out startPoint, out endPoint, out middlePoint);

            var result = new ArcFigure()
            {
                CenterPoint = arcSegment.Center,
                MiddlePoint = middlePoint,
                ExtremePoint1 = startPoint,
                ExtremePoint2 = endPoint,
                Radius = arcSegment.Radius,
                StartAngle = (startPoint - arcSegment.Center).GetArcAngle(),
                EndAngle = (endPoint - arcSegment.Center).GetArcAngle()
            };

            result.IsClockwiseAngle = result.IsClockwise();
            return result;
        }

        public static void UpdateByArcFigure(
            this DrawingPolySegment arcSegment, IArcFigure arc)
        {
            arcSegment.Center = arc.CenterPoint;
            arcSegment.Radius = arc.Radius;

            // Clockwise figures are stored with their start and end angles swapped.
            if (arc.IsClockwiseAngle)
            {
                arcSegment.Angle2 = arc.StartAngle;
                arcSegment.Angle1 = arc.EndAngle;
            }
            else
            {
                arcSegment.Angle1 = arc.StartAngle;
                arcSegment.Angle2 = arc.EndAngle;
            }

            // The segment's own point becomes the figure's first end.
            arcSegment.Point = arc.ExtremePoint1;
        }

        public static void EditAsCornerArc(
            this DrawingPolySegment arcSegment,
            Point firstPoint, Point cornerPoint, Point lastPoint, double radius,out Point arcEndPoint)
        {
            var arc = new ArcFigure();

            // The radius is passed by ref, so the clamped value computed there is what gets stored
            // in the segment.
            EditAsCornerArc(arc, firstPoint, cornerPoint, lastPoint, ref radius, Epsilon);
            arc.Radius = radius;

            arcSegment.UpdateByArcFigure(arc);
            arcEndPoint = arc.ExtremePoint2;
        }

        /// <summary>
        /// Returns the point on the line through endPoint along sideDirection that is equally far
        /// from endPoint and oppositePoint. For example, endPoint (0,0), oppositePoint (2,0) and
        /// sideDirection (-1,0) give (1,0).
        /// </summary>
        public static Point TuneCornerPoint(Point endPoint, Point oppositePoint, Vector sideDirection)
        {
            var biasDirection = oppositePoint - endPoint;
            var biasAngle = Math.Abs(Vector.AngleBetween(-sideDirection, biasDirection));
            var onSideBias = biasDirection.Length / 2 / Math.Cos(biasAngle.ToRadians());
            return endPoint - sideDirection * (onSideBias / sideDirection.Length);
        }

        /// <summary>
        /// Finds the corner of a path made of one axis-aligned leg and one 45-degree leg, case by
        /// case on the quadrant of the cursor. The larger offset decides whether the axis leg is
        /// horizontal or vertical, and inverted decides which leg comes first. For example, start
        /// (0,0) and cursor (10,-4) give a corner at (4,-4), diagonal first, or at (6,0) when
        /// inverted.
        /// </summary>
        public static Point GetSegments45DegreeIntersectionPoint(Point startPoint, Point point, bool inverted)
        {
            var direction = (point - startPoint);

            Point resultPoint;

            if (direction.X > 0 && direction.Y < 0)
            {
                resultPoint = direction.X < -direction.Y
                    ? (inverted ? new Point(startPoint.X, point.Y + direction.X) 
                                : new Point(point.X, startPoint.Y - direction.X))
                    : (inverted ? new Point(point.X + direction.Y, startPoint.Y) 
                                : new Point(startPoint.X - direction.Y, point.Y));
            }
            else if (direction.X < 0 && direction.Y < 0)
            {
                resultPoint = direction.X > direction.Y
                    ? (inverted ? new Point(startPoint.X, point.Y - direction.X) 
                                : new Point(point.X, startPoint.Y + direction.X))
                    : (inverted ? new Point(point.X - direction.Y, startPoint.Y) 
                                : new Point(startPoint.X + direction.Y, point.Y));
            }
            else if (direction.X < 0 && direction.Y > 0)
            {
                resultPoint = -direction.X < direction.Y
                    ? (inverted ? new Point(startPoint.X, point.Y + direction.X) 
                                : new Point(point.X, startPoint.Y - direction.X))
                    : (inverted ? new Point(point.X + direction.Y, startPoint.Y) 
                                : new Point(startPoint.X - direction.Y, point.Y));
            }
            else
            {
                // This branch also catches a direction with a zero component. A purely horizontal
                // move of (5,0) gives a corner at the start point itself.
                resultPoint = direction.X < direction.Y
                    ? (inverted ? new Point(startPoint.X, point.Y - direction.X) 
                                : new Point(point.X, startPoint.Y + direction.X))
                    : (inverted ? new Point(point.X - direction.Y, startPoint.Y) 
                                : new Point(startPoint.X + direction.Y, point.Y));							  
            }
            return resultPoint;
        }

        /// <summary>
        /// A point is on the arc when its distance from the center is within snappingDistance of
        /// the radius and its angle lies in the arc's range. For a clockwise arc that range is read
        /// from the end angle to the start angle.
        /// </summary>
        public static bool IsPointOnArc(DrawingPolySegment segment, Point point, IPolygonRenderingService polygonRenderingHelper, double snappingDistance = Epsilon)
        {
            var arcSegmentWrapper = new SegmentWrapper(segment, polygonRenderingHelper);

            var radiusDelta = point - arcSegmentWrapper.ArcCenter;
            if (Math.Abs(radiusDelta.Length - arcSegmentWrapper.Radius) > snappingDistance)
            {
                return false;
            }

            var angle = radiusDelta.GetArcAngle();

            if (arcSegmentWrapper.IsClockwise)
            {
                return angle.IsBetween(arcSegmentWrapper.ArcEndAngle, arcSegmentWrapper.ArcStartAngle, SquareEpsilon);
            }
            return angle.IsBetween(arcSegmentWrapper.ArcStartAngle, arcSegmentWrapper.ArcEndAngle, SquareEpsilon);
        }

        //======== Arc Figure Methods ==========
        public static void EditAsCornerArc(
            this
                IArcFigure arc,
            Point firstPoint, Point cornerPoint, Point lastPoint, ref double radius, double epsilon = Epsilon)
        {
            var firstSegment = firstPoint - cornerPoint;
            var lastSegment = lastPoint - cornerPoint;

            // The radius cannot exceed either leg, so the arc's ends stay on the segments. A
            // radius of 25 with legs of 10 and 40 becomes 10.
            radius = Min(radius, firstSegment.Length, lastSegment.Length);

            // A zero radius or a zero-length leg collapses the arc onto the corner point. The
            // angles and middle point are then left untouched.
            if (Math.Abs(radius) < epsilon)
            {
                arc.ExtremePoint1 = cornerPoint;
                arc.ExtremePoint2 = cornerPoint;
                arc.CenterPoint = cornerPoint;
                return;
            }

            firstSegment.Normalize();
            lastSegment.Normalize();

            // The sum of the two unit legs bisects the corner, and the center lies on this
            // bisector.
            var diagonal = firstSegment + lastSegment;
            diagonal.Normalize();

            var angle = Math.Abs(Vector.AngleBetween(firstSegment, lastSegment) / 2);

            // With half-angle a, the center lies r / sin a from the corner and the tangent points
            // lie r / tan a along each leg. At a right angle, a is 45, so radius 10 puts the
            // center about 14.14 away and the tangent points 10 along each leg.
            var diagonalOffset = radius / Math.Sin(angle.ToRadians());
            var sideOffset = radius / Math.Tan(angle.ToRadians());

            arc.CenterPoint = cornerPoint + diagonal * diagonalOffset;
            arc.MiddlePoint = arc.CenterPoint - diagonal * radius;

            arc.ExtremePoint1 = cornerPoint + firstSegment * sideOffset;
            arc.ExtremePoint2 = cornerPoint + lastSegment * sideOffset;

            arc.StartAngle = (arc.ExtremePoint1 - arc.CenterPoint).GetArcAngle();
            arc.EndAngle = (arc.ExtremePoint2 - arc.CenterPoint).GetArcAngle();
            arc.IsClockwiseAngle = arc.IsClockwise();
        }

        /// <summary>
        /// Smallest of first and all the rest. Unlike Math.Min, it takes any number of values.
        /// </summary>
        private static double Min(double first, params double[] arr)
        {
            var result = first;
            foreach (var arg in arr)
            {
                result = Math.Min(result, arg);
            }
            return result;
        }

    }
}
