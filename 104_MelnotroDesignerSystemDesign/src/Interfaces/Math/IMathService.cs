/*
 * Geometry helper contract over WPF Point and Rect covering tolerance comparisons, distances,
 * angle conversion, rotation, intersections, centroids and bounding boxes. Results that may not
 * exist come back as nullable values. The segment intersection method fills a caller-owned array
 * and returns an int instead of returning points. Nothing here holds state, so the methods can be
 * called in any order.
 */
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Math
{
    public interface IMathService
    {
        /// <summary>
        /// Both comparison overloads default epsilon to 0.00001, so callers that pass no tolerance
        /// get the same threshold for scalars and for points.
        /// </summary>
        bool AreCloseToEqual ( double a, double b, double epsilon = 0.00001 );
        bool AreCloseToEqual ( Point a, Point b, double epsilon = 0.00001 );
        double Distance ( Point a, Point b );
        Point GetRectangleCenter ( Rect rect );
        Point GetLineMiddlePoint ( Point a, Point b );
        double DistanceToLineSegment ( Point point, Point start, Point end );
        double DistanceToCounterClockwiseArc ( Point point, Point center, double radius, Point arcStart, Point arcEnd );
        double ToRadians ( double degrees );
        double ToDegrees ( double radians );
        bool IsPointOnLeftSideOfLine ( Point linePoint1, Point linePoint2, Point point );
        bool TestIfLineIntersectsRectangle ( Rect rectangle, Point lineStartPoint, Point lineEndPoint );
        /// <summary>
        /// The result is a nullable double, so a missing intersection comes back as null and
        /// callers must check HasValue before using it.
        /// </summary>
        double? GetRayToLineSegmentIntersection ( Ray ray, Point point1, Point point2 );
        /// <summary>
        /// Each line is given as a Tuple of two points. The nullable Point result lets a
        /// no-intersection case return null rather than a sentinel point.
        /// </summary>
        Point? GetLinesIntersectionPoint ( Tuple<Point, Point> line1, Tuple<Point, Point> line2 );
        /// <summary>
        /// Both corners come back through out parameters rather than a return value.
        /// </summary>
        void GetRectangleMinAndMax ( Rect rectangle, out Point min, out Point max );
        Point EvaluateCircle ( Point center, double radius, double angleInDegrees );
        double MapRanges ( double value, double sourceMin, double sourceMax, double targetMin, double targetMax );
        Point RotatePoint ( Point point, Point origin, double angleInDegrees );
        double AngularDistanceFromChordLength(double radius, double chordLength);
        double NormalizeAngle(double angle);
        double GetDistanceFromPointToRectangle ( Point point, Rect rect );
        Point GetCentroid(System.Collections.Generic.IList<Point> poly);
        Rect GetBoundingBox ( System.Collections.Generic.IEnumerable<Point> points );
        /// <summary>
        /// Points are written into the caller-supplied resultPoints array and the method returns an
        /// int, so the caller must allocate the array before the call. sqrEps defaults to 1e-6.
        /// </summary>
        int GetLineSegmentIntersectionPoint(Tuple<Point, Point> seg1, Tuple<Point, Point> seg2, Point[] resultPoints, double sqrEps = 1e-6);
    }
}
