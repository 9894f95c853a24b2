/*
 * Geometry helpers for circular arcs and circles. Angles are degrees from the unit X vector,
 * normalized to [0, 360). DetermineAnglesByArcPoints derives the start angle, end angle and
 * direction from an arc's extreme and middle points. The intersection routines reduce two circles
 * to one circle and a line, then return null, one point or two points.
 */
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions
{
    public static class ArcGeometryHelper
    {
        public const double Epsilon = 1e-08;

        public static readonly Vector Normal = new Vector(1, 0);

        public static double NormalizeAngle(this double degrees)
        {
            // Correct for inputs from -360 upward. For example, -90 gives 270 and 450 gives 90.
            return (360 + degrees) % 360;
        }

        public static double GetArcAngle(this Vector direction)
        {
            return GetArcAngle(direction, Normal);
        }
        
        public static double GetArcAngle(this Vector direction, Vector normal)
        {
            // Vector.AngleBetween returns a signed angle in degrees, which is then wrapped.
            // Direction (0,-1) against (1,0) gives -90, which is stored as 270.
            return NormalizeAngle(Vector.AngleBetween(normal, direction));
        }

        public static double GetFullArcAngle(this IArcFigure arc)
        {
            // Sweep from start to end in increasing angle, with a clockwise arc covering the rest
            // of the circle. Start 30 and end 120 give 90, or 270 when clockwise.
            var fullAngle = (arc.EndAngle - arc.StartAngle).NormalizeAngle();
            return arc.IsClockwiseAngle ? 360 - fullAngle : fullAngle;
        }

        public static Point GetPointByAngle(this IArcFigure arc, double angleDegree) 
            => arc.CenterPoint + Normal.RotateCounterClockwise(angleDegree.ToRadians(), 1) * arc.Radius;

        public static Vector GetMiddleNormal(Vector firstVector, Vector secondVector)
        {
            firstVector.Normalize();
            secondVector.Normalize();
            var result = firstVector + secondVector;
            result.Normalize();
            return result;
        }

        public static bool IsBetween(this double target, double start, double end, double tolerance = 1e-08)
        {
            // A target inside the range splits the span into two parts that add up to it. Start
            // and end may come in either order. With start 10 and end 20, target 15 compares 10
            // with 5+5, which is true, while target 25 compares 10 with 5+15, which is false.
            return Math.Abs(Math.Abs(end - start) - ((Math.Abs(end - target) + Math.Abs(target - start)))) < tolerance;
        }

        /// <summary>
        /// Checks that the offset from the first angle lies between 0 and the signed short sweep to
        /// the second angle. This avoids wrap-around at 0/2π but only matches the short arc between the angles.
        /// </summary>
        public static bool IsAngleBetween(this double angleRadians, double firstAngleRadians, double secondAngleRadians)
        {
            // Example: first angle 350° and second 10°, in radians, give a span of +20°. An angle
            // of 0° then has an offset of +10°, which lies inside that span.
            var span = Math.IEEERemainder(secondAngleRadians - firstAngleRadians, 2 * Math.PI);
            var offset = Math.IEEERemainder(angleRadians - firstAngleRadians, 2 * Math.PI);
            return offset.IsBetween(0, span, Epsilon);
        }

        public static bool IsClockwise(this IArcFigure arc)
        {
            var middleAngle = GetArcAngle(arc.MiddlePoint - arc.CenterPoint);
            return DetermineIsArcClockwise(arc.StartAngle, middleAngle);
        }

        public static bool DetermineIsArcClockwise(double startAngle, double midAngle)
        {
            // A difference above 0 and up to 180 means the middle lies counterclockwise of the
            // start. Either a non-positive difference or a jump over 180 reverses this, and both
            // together cancel. Start 100 with mid 10 is clockwise. Start 350 with mid 20 gives
            // -330, so both hold and the arc is counterclockwise.
            var midSub = midAngle - startAngle;
            return (midSub <= 0) ^ (Math.Abs(midSub) > 180);
        }
        
        public static void DetermineAnglesByArcPoints(this IArcFigure arc)
        {
            var startAngleVector = arc.ExtremePoint1 - arc.CenterPoint;
            var endAngleVector = arc.ExtremePoint2 - arc.CenterPoint;
            var midAngle = GetArcAngle(arc.MiddlePoint - arc.CenterPoint);
            arc.StartAngle = GetArcAngle(startAngleVector);
            arc.EndAngle = GetArcAngle(endAngleVector);
            arc.IsClockwiseAngle = DetermineIsArcClockwise(arc.StartAngle, midAngle);
        }

        public static void EditArcSegmentByCenterPoint(this ArcFigure arc, Point centerPoint, double epsilon = 1e-08)
        {
            arc.CenterPoint = centerPoint;
            var startAngleVector = arc.ExtremePoint1 - arc.CenterPoint;
            var endAngleVector = arc.ExtremePoint2 - arc.CenterPoint;
            arc.Radius = startAngleVector.Length;
            // The sum of the two extreme vectors points into the angle between them that is under
            // 180°. The rebuilt middle point, and so the direction derived next, therefore selects
            // the shorter arc.
            var middleAngleVector = startAngleVector + endAngleVector;
            middleAngleVector.Normalize();
            arc.MiddlePoint = centerPoint + middleAngleVector * arc.Radius;
            DetermineAnglesByArcPoints(arc);
        }

        public static Point[] GetCirclesIntersectionPoints(Point center1, double radius1, Point center2, double radius2)
        {
            var centerLine = center2 - center1;
            var centerToCenterDistance = centerLine.Length;
            centerLine.Normalize();
            if (centerToCenterDistance > radius1 + radius2)
            {
                return null;
            }
            if (centerToCenterDistance == radius1 + radius2)
            {
                return new System.Windows.Point[] { center1 + centerLine * radius1 };
            }

            // This is the distance from center1 along the center line to the chord through both
            // intersections. With centers (0,0) and (8,0), both of radius 5, it gives
            // (25-25+64)/16 = 4, so the chord is at x = 4 and the points are (4,3) and (4,-3).
            var farDistProjectionOnCenterLine = ((radius1 * radius1) - (radius2 * radius2) + (centerToCenterDistance * centerToCenterDistance)) / (2 * centerToCenterDistance);

            var pointOnLine = center1 + centerLine * farDistProjectionOnCenterLine;

            var direction = centerLine.OrthogonalLeft();

            // When one circle lies inside the other, the chord falls outside the first circle and
            // this call returns null. For example, (0,0) radius 10 with (1,0) radius 2 puts the
            // chord 48.5 away.
            return GetCircleAndLineIntersectionPoints(center1, radius1, pointOnLine, direction);
        }

        public static Point[] GetCircleAndLineIntersectionPoints(Point center, double radius, Point pointOnLine, Vector direction)
        {
            if (radius <= 0)
            {
                return null;
            }

            var pointOnLineNearestToCenter = center.NearestPointOnLine(pointOnLine, pointOnLine + direction);
            
            var centerProjectionOnLine = pointOnLineNearestToCenter - center;
            
            var centerToCenterProjectionDistance = centerProjectionOnLine.Length;

            if (Math.Abs(centerToCenterProjectionDistance - radius) < Epsilon)
            {
                return new[] { center + centerProjectionOnLine };
            }
            
            if (centerToCenterProjectionDistance > radius)
            {
                return null;
            }

            if (centerToCenterProjectionDistance < Epsilon)
            {
                centerProjectionOnLine = direction.OrthogonalLeft();
            }
            centerProjectionOnLine.Normalize();
            // Each point is the reference direction turned by ±acos(distance/radius) at length
            // radius. With center (0,0), radius 5 and line x = 3, the angle is about 53.13° and
            // the points are (3,4) and (3,-4).
            var angle = Math.Acos(centerToCenterProjectionDistance / radius);

            return new[] 
            {
                center + centerProjectionOnLine.RotateCounterClockwise(angle, radius),
                center + centerProjectionOnLine.RotateCounterClockwise(-angle, radius)
            };
        }
    }
}
