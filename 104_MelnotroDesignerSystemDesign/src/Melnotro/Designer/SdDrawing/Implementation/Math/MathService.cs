/*
 * Provides the designer's 2D geometry as a stateless MEF service over WPF Point, Vector and Rect.
 * It covers tolerance comparisons, degree and radian conversion, distances to segments, arcs and
 * rectangles, and intersections of lines, rays and segments. It also rotates points and computes
 * centroids and bounding boxes. The methods are independent apart from a few internal calls:
 * EvaluateCircle and RotatePoint convert through ToRadians, GetLineMiddlePoint uses Distance,
 * TestIfLineIntersectsRectangle uses GetRectangleMinAndMax, the segment intersection uses
 * FindInterval for collinear overlaps, and DistanceToCounterClockwiseArc uses Cross2d. Nothing is
 * cached, so calls may come in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Point = System.Windows.Point;

namespace Melnotro.Designer.SdDrawing.Implementation.Math
{
    /// <see cref="IMathService"/>
    [Export(typeof(IMathService))]
    public class MathService : IMathService
    {
        /// <see cref="IMathService.AreCloseToEqual(double, double, double)"/>
        public bool AreCloseToEqual(double a, double b, double epsilon = 1e-5)
        {
            // The tolerance is inclusive, so a difference exactly equal to epsilon still counts as
            // equal. A NaN on either side makes the comparison false.
            return System.Math.Abs(a - b) <= epsilon;
        }

        /// <see cref="IMathService.AreCloseToEqual(System.Windows.Point, System.Windows.Point, double)"/>
        public bool AreCloseToEqual(Point a, Point b, double epsilon = 1e-5)
        {
            // Each axis is checked on its own, so the tolerance is a square box rather than a
            // circle. For example, (0,0) and (1e-5,1e-5) count as equal here although they are
            // about 1.41e-5 apart.
            return AreCloseToEqual(a.X, b.X, epsilon) && AreCloseToEqual(a.Y, b.Y, epsilon);
        }

        /// <see cref="IMathService.ToRadians(double)"/>
        public double ToRadians(double degrees)
        {
            // For example, 90 degrees gives PI/2. Negative inputs and inputs above 360 are
            // converted without wrapping.
            return System.Math.PI * degrees / 180;
        }

        /// <see cref="IMathService.ToDegrees(double)"/>
        public double ToDegrees(double radians)
        {
            // This is the inverse of ToRadians: PI gives 180.
            return radians * (180 / System.Math.PI);
        }

        /// <see cref="IMathService.Distance(System.Windows.Point, System.Windows.Point)"/>
        public double Distance(Point a, Point b)
        {
            System.Windows.Vector vectorA = new System.Windows.Vector(a.X, a.Y);
            System.Windows.Vector vectorB = new System.Windows.Vector(b.X, b.Y);

            // The result is the Euclidean length of the difference, so swapping a and b gives the
            // same value.
            return (vectorA - vectorB).Length;
        }

        /// <see cref="IMathService.TestIfLineIntersectsRectangle"/>
        public bool TestIfLineIntersectsRectangle(System.Windows.Rect rectangle, Point lineStartPoint,
            Point lineEndPoint)
        {
            // https://stackoverflow.com/questions/99353/how-to-test-if-a-line-segment-intersects-an-axis-aligned-rectange-in-2d/293052#293052
            Point min, max;
            // Ordering the corners lets the clipping below compare against minimum and maximum
            // bounds without depending on how the Rect's edges are stored.
            GetRectangleMinAndMax(rectangle, out min, out max);

            double minX = min.X;
            double minY = min.Y;
            double maxX = max.X;
            double maxY = max.Y;

            double x1 = lineStartPoint.X;
            double y1 = lineStartPoint.Y;
            double x2 = lineEndPoint.X;
            double y2 = lineEndPoint.Y;

            double interval1X = x1;
            double interval2X = x2;

            // The segment's x-extent is ordered low to high and then clipped to the rectangle's
            // x-range. An empty interval means the segment lies wholly to the left or right of the
            // rectangle.
            if (x1 > x2)
            {
                interval1X = x2;
                interval2X = x1;
            }

            if (interval2X > maxX)
            {
                interval2X = maxX;
            }

            if (interval1X < minX)
            {
                interval1X = minX;
            }

            if (interval1X > interval2X)
            {
                return false;
            }

            double interval1Y = y1;
            double interval2Y = y2;
            double lineXDifference = x2 - x1;

            // For a segment that is not vertical, the y range is recomputed on the line at the
            // clipped x ends. A near-vertical segment (|dx| at most 1e-7) keeps its own endpoint y
            // values, which are its whole y-extent. Example: rectangle 0..10 on both axes and
            // segment (-5,5)-(5,5). The x range clips to [0,5], the slope of 0 gives y 5..5, and
            // that lies inside 0..10, so the result is true.
            if (System.Math.Abs(lineXDifference) > 1e-7)
            {
                double lineAngularCoefficient = (y2 - y1) / lineXDifference;
                double lineLinearCoefficient = y1 - lineAngularCoefficient * x1;

                interval1Y = lineAngularCoefficient * interval1X + lineLinearCoefficient;
                interval2Y = lineAngularCoefficient * interval2X + lineLinearCoefficient;
            }


            // The y pair is ordered and clipped the same way as x. Overlap on both axes means the
            // part of the segment above the rectangle's x-range crosses its y-range. Touching an
            // edge counts, because every check is inclusive.
            if (interval1Y > interval2Y)
            {
                double swap = interval2Y;
                interval2Y = interval1Y;
                interval1Y = swap;
            }

            if (interval2Y > maxY)
            {
                interval2Y = maxY;
            }

            if (interval1Y < minY)
            {
                interval1Y = minY;
            }

            if (interval1Y > interval2Y)
            {
                return false;
            }

            return true;
        }
        

        /// <see cref="IMathService.GetRectangleMinAndMax"/>
        public void GetRectangleMinAndMax(System.Windows.Rect rectangle, out Point min, out Point max)
        {
            double left = rectangle.Left;
            double top = rectangle.Top;
            double right = rectangle.Right;
            double bottom = rectangle.Bottom;

            // Min and Max put the smaller edge values in min and the larger in max, whatever order
            // the rectangle reports them in.
            min = new Point(System.Math.Min(left, right), System.Math.Min(top, bottom));
            max = new Point(System.Math.Max(left, right), System.Math.Max(top, bottom));
        }

        /// <see cref="IMathService.EvaluateCircle(Point,double,double)"/>
        public Point EvaluateCircle(Point center, double radius, double angleInDegrees)
        {
            double angleInRadians = ToRadians(angleInDegrees);

            // Angle 0 gives center + (radius, 0) and 90 degrees gives center + (0, radius).
            double x = center.X + radius * System.Math.Cos(angleInRadians);
            double y = center.Y + radius * System.Math.Sin(angleInRadians);

            return new Point(x, y);
        }

        /// <see cref="IMathService.MapRanges"/>
        public double MapRanges(double value, double sourceMin, double sourceMax,
            double targetMin, double targetMax)
        {
            double sourceDelta = sourceMax - sourceMin;
            double targetDelta = targetMax - targetMin;
            // This is a linear map. For example, value 5 in 0..10 mapped onto 100..200 gives
            // normalized 0.5 and returns 150. Values outside the source range extrapolate beyond
            // the target range instead of being clamped.
            double normalized = (value - sourceMin) / sourceDelta;
            return targetMin + normalized * targetDelta;
        }

        /// <see cref="IMathService.GetRayToLineSegmentIntersection"/>
        public double? GetRayToLineSegmentIntersection(Ray ray, Point point1, Point point2)
        {
            // https://stackoverflow.com/a/14307825

            System.Windows.Vector v1 = ray.Origin - point1;
            System.Windows.Vector v2 = point2 - point1;
            // v3 is the ray direction turned a quarter turn. Dotting against it makes t1 the
            // distance along the ray, in units of Direction's length, and t2 the fraction 0..1
            // along point1 to point2.
            System.Windows.Vector v3 = new System.Windows.Vector(-ray.Direction.Y, ray.Direction.X);

            // When the segment is parallel to the ray, v2*v3 is zero and the quotients become
            // infinite or NaN. Every comparison below then fails, so null is returned.
            double t1 = System.Windows.Vector.CrossProduct(v2, v1) / (v2 * v3);
            double t2 = v1 * v3 / (v2 * v3);

            // Hits behind the origin (t1 < 0) or beyond either end of the segment are rejected.
            // The segment endpoints themselves count as hits.
            if (t1 >= 0.0 && t2 >= 0.0 && t2 <= 1.0)
            {
                return t1;
            }

            return null;
        }

        /// <see cref="IMathService.GetLinesIntersectionPoint"/>
        public Point? GetLinesIntersectionPoint(Tuple<Point, Point> line1, Tuple<Point, Point> line2)
        {
            // https://stackoverflow.com/questions/385305/efficient-maths-algorithm-to-calculate-intersections/5514821#5514821


            Point p0 = line1.Item1;
            Point p1 = line1.Item2;

            Point p2 = line2.Item1;
            Point p3 = line2.Item2;

            // Each line is written as a*x + b*y = c, and delta is the determinant of the two
            // equations. For example, (0,0)-(2,2) and (0,2)-(2,0) give delta -8 and the point
            // (1,1). The lines are treated as infinite, so the point may lie outside both
            // segments.
            double a1 = p1.Y - p0.Y;
            double b1 = p0.X - p1.X;
            double c1 = a1 * p0.X + b1 * p0.Y;

            double a2 = p3.Y - p2.Y;
            double b2 = p2.X - p3.X;
            double c2 = a2 * p2.X + b2 * p2.Y;

            double delta = a1 * b2 - a2 * b1;

            // The 0.01 cutoff is applied to the raw determinant, which scales with the product of
            // the two lines' lengths. As a result, short lines count as parallel at wider angles
            // than long ones.
            double limit = 0.01;

            if (System.Math.Abs(delta) < limit)
            {
                return null;
            }

            double x = (b2 * c1 - b1 * c2) / delta;
            double y = (a1 * c2 - a2 * c1) / delta;

            return new Point(x, y);
        }

        /// <see cref="IMathService.RotatePoint"/>
        public Point RotatePoint(Point point, Point origin, double angleInDegrees)
        {
            // https://stackoverflow.com/questions/2259476/rotating-a-point-about-another-point-2d/2259502#2259502

            double s = System.Math.Sin(ToRadians(angleInDegrees));
            double c = System.Math.Cos(ToRadians(angleInDegrees));

            // The point is translated so origin is at zero, rotated by the 2x2 rotation, and
            // translated back. For example, (1,0) rotated about (0,0) by 90 degrees gives about
            // (0,1).
            return new Point(
                c * (point.X - origin.X) - s * (point.Y - origin.Y) + origin.X,
                s * (point.X - origin.X) + c * (point.Y - origin.Y) + origin.Y
            );
        }

        /// <see cref="IMathService.IsPointOnLeftSideOfLine"/>
        public bool IsPointOnLeftSideOfLine(Point linePoint1, Point linePoint2, Point point)
        {
            // https://math.stackexchange.com/a/274728

            System.Windows.Vector v = linePoint2 - linePoint1;
            System.Windows.Vector w = point - linePoint1;

            // A point on the line gives a zero cross product and returns false.
            return System.Windows.Vector.CrossProduct(v, w) > 0;
        }

        /// <see cref="IMathService.DistanceToLineSegment"/>
        public double DistanceToLineSegment(Point point, Point start, Point end)
        {
            System.Windows.Vector line = end - start;
            System.Windows.Vector diff = point - start;

            // t is the dot product of the segment with the offset from start. A value of zero or
            // less means the point projects at or before start, so start is nearest. A zero-length
            // segment also ends up here.
            var t = line * diff;

            if (t <= 0)
                return diff.Length;

            var d = line * line;

            // d is the squared segment length. When t reaches d, the projection falls at or past
            // end, so end is nearest.
            if (d <= t)
                return (point - end).Length;

            // Example: start (0,0), end (10,0), point (4,3). Then t is 40, d is 100, x is 0.4,
            // spot is (4,0), and the distance is 3.
            var x = t / d;

            var spot = start + x * line;

            return (point - spot).Length;
        }

        /// <summary>
        /// Returns the z part of the 3D cross product, the same value Vector.CrossProduct gives.
        /// </summary>
        private double Cross2d(System.Windows.Vector a, System.Windows.Vector b)
        {
            return a.X * b.Y - a.Y * b.X;
        }


        /// <see cref="IMathService.DistanceToCounterClockwiseArc"/>
        public double DistanceToCounterClockwiseArc(Point point, Point center, double radius, Point arcStart, Point arcEnd)
        {
            // RV and SV are the point and arcStart relative to center. EV is the chord from
            // arcStart to arcEnd.
            System.Windows.Vector RV = (System.Windows.Vector)point - (System.Windows.Vector)center;
            System.Windows.Vector SV = (System.Windows.Vector)arcStart - (System.Windows.Vector)center;
            System.Windows.Vector EV = (System.Windows.Vector)arcEnd - (System.Windows.Vector)center - SV;
            System.Windows.Vector SRV = SV - RV;

            // sqLengthAdd and sqLengthSub are the squared distances from the point to arcStart and
            // to arcEnd. So distOnEV is the distance to the nearer arc endpoint.
            double sqLengthAdd = SRV.LengthSquared;
            SRV += EV;

            double sqLengthSub = SRV.LengthSquared;

            double distOnEV = System.Math.Sqrt(System.Math.Min(sqLengthAdd, sqLengthSub));
            double distOnExt = RV.Length;

            // radius*RV - SV*distOnExt equals distOnExt times the vector from arcStart to the
            // point's radial projection on the circle. The cross product therefore tells which
            // side of the chord that projection falls on. On the non-negative side the result is
            // the smaller of the radial gap and the endpoint distance; otherwise it is the
            // endpoint distance alone. A point at center gives a zero vector and takes the first
            // branch.
            if (Cross2d(radius * RV - SV * distOnExt, EV) >= 0)
            {
                return System.Math.Min(System.Math.Abs(radius - distOnExt), distOnEV);
            }

            return distOnEV;
        }

        /// <see cref="IMathService.AngularDistanceFromChordLength"/>
        public double AngularDistanceFromChordLength(double radius, double chordLength)
        {
            // This inverts chord = 2r*sin(angle/2). A chord of 2r gives 180 degrees and a chord of
            // r gives 60. A zero radius returns 0. A chord longer than the diameter makes Asin
            // return NaN.
            return ToDegrees(radius == 0 ? 0 : 2 * System.Math.Asin(chordLength / (radius * 2)));
        }

        /// <see cref="IMathService.NormalizeAngle"/>
        public double NormalizeAngle(double angle)
        {
            // https://stackoverflow.com/questions/1628386/normalize-orientation-between-0-and-360
            angle -= System.Math.Floor(angle / 360) * 360;

            // Example: -90 has Floor(-0.25) = -1 and becomes 270, and 720 becomes 0. Results fall
            // in 0..360, with 360 itself mapped to 0.
            if (angle < 0)
            {
                angle += 360;
            }

            return angle;
        }

        /// <see cref="IMathService.GetRectangleCenter"/>
        public Point GetRectangleCenter(System.Windows.Rect rect)
        {
            return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }

        /// <see cref="IMathService.GetLineMiddlePoint"/>
        public Point GetLineMiddlePoint(Point a, Point b)
        {
            // When a equals b the zero vector is left as it is, so the result is a.
            var distance = Distance(a, b);

            var va = (System.Windows.Vector)a;

            var vb = (System.Windows.Vector)b - va;
            if (vb.LengthSquared > 0)
            {
                vb.Normalize();
            }

            // The result lies half the distance along the unit direction from a, which is
            // numerically close to (a+b)/2.
            return (Point)(va + vb * (distance / 2));
        }

        /// <see cref="IMathService.GetDistanceFromPointToRectangle"/>
        public double GetDistanceFromPointToRectangle(Point point, System.Windows.Rect rect)
        {
            var p = (System.Windows.Vector)point;

            // For points left or right of the rectangle, the y bands decide the case. Outside on
            // both axes, the distance is to the nearest corner; outside only on x, it is the
            // horizontal gap.
            if (p.X < rect.XMin())
            {
                if (p.Y < rect.YMin())
                {
                    var delta = p - new System.Windows.Vector(rect.XMin(), rect.YMin());
                    return delta.Length;
                }
                else if (p.Y > rect.YMax())
                {
                    var delta = p - new System.Windows.Vector(rect.XMin(), rect.YMax());
                    return delta.Length;
                }
                else
                {
                    return rect.XMin() - p.X;
                }
            }

            if (p.X > rect.XMax())
            {
                if (p.Y < rect.YMin())
                {
                    var delta = p - new System.Windows.Vector(rect.XMax(), rect.YMin());
                    return delta.Length;
                }
                else if (p.Y > rect.YMax())
                {
                    var delta = p - new System.Windows.Vector(rect.XMax(), rect.YMax());
                    return delta.Length;
                }
                else
                {
                    return p.X - rect.XMax();
                }
            }

            // At this point x lies within the rectangle's range, so only the vertical gap remains.
            // Inside or on an edge gives 0. Example: rectangle (0,0,10,10) and point (13,14) have
            // nearest corner (10,10) and distance 5.
            if (p.Y < rect.YMin())
            {
                return rect.YMin() - p.Y;
            }

            if (p.Y > rect.YMax())
            {
                return p.Y - rect.YMax();
            }

            return 0;
        }

        /// <see cref="IMathService.GetCentroid"/>
        public Point GetCentroid(IList<Point> poly)
        {
            double accumulatedArea = 0.0f;
            double centerX = 0.0f;
            double centerY = 0.0f;

            // This is the shoelace formula. j trails i and starts at the last vertex, so the
            // closing edge from the last point back to the first is included. Dividing by the
            // signed area sum cancels out the winding direction.
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                double temp = poly[i].X * poly[j].Y - poly[j].X * poly[i].Y;
                accumulatedArea += temp;

                centerX += (poly[i].X + poly[j].X) * temp;
                centerY += (poly[i].Y + poly[j].Y) * temp;
            }

            // Only a sum of magnitude at least 1e-7 yields a centroid; anything else, including an empty
            // list, returns (0,0). E.g. (0,0),(0,2),(2,2),(2,0) sums to 8, both center sums reach
            // 24, and 24/(8·3) gives (1,1).
            if (System.Math.Abs(accumulatedArea) < 1e-7f)
            {
                return new Point();
            }

            accumulatedArea *= 3.0f;
            return new Point(centerX / accumulatedArea, centerY / accumulatedArea);
        }

        /// <see cref="IMathService.GetBoundingBox"/>
        public System.Windows.Rect GetBoundingBox(IEnumerable<Point> points)
        {
            // An empty sequence returns a zero-size Rect at the origin, not Rect.Empty.
            if (!points.Any())
            {
                return new System.Windows.Rect();
            }

            // These seeds make the first point set all four bounds. A single point gives a
            // zero-size Rect at that point.
            var minX = double.MaxValue;
            var minY = double.MaxValue;
            var maxX = double.MinValue;
            var maxY = double.MinValue;

            foreach (var p in points)
            {
                minX = System.Math.Min(minX, p.X);
                minY = System.Math.Min(minY, p.Y);
                maxX = System.Math.Max(maxX, p.X);
                maxY = System.Math.Max(maxY, p.Y);
            }

            return new System.Windows.Rect(new Point(minX, minY), new Point(maxX, maxY));
        }

        /// <see cref="IMathService.GetLineSegmentIntersectionPoint"/>
        public int GetLineSegmentIntersectionPoint(Tuple<Point, Point> seg1, Tuple<Point, Point> seg2,
            Point[] resultPoints, double sqrEps = 1e-6)
        {
            // The caller supplies a two-slot buffer. The return value is how many slots were
            // filled (0, 1 or 2), and any unfilled slots are left as they were.
            if (resultPoints.Length != 2)
            {
                throw new Exception("Invalid pint array, the length of the point array should be 2.");
            }

            System.Windows.Vector q = seg2.Item1 - seg1.Item1;
            System.Windows.Vector r = seg1.Item2 - seg1.Item1;
            System.Windows.Vector s = seg2.Item2 - seg2.Item1;

            // Taking seg1 as p + t*r and seg2 as q + u*s, these cross products solve for both
            // parameters.
            double cross_rs = System.Windows.Vector.CrossProduct(r, s);
            double cross_qp = System.Windows.Vector.CrossProduct(q, r);
            double cross_qs = System.Windows.Vector.CrossProduct(q, s);

            double rr = cross_rs * cross_rs;

            double sqr_len_r = r.LengthSquared;
            double sqr_len_s = s.LengthSquared;

            // The segments are not parallel when the squared sine of the angle between r and s
            // exceeds sqrEps, a test that does not depend on segment lengths. In that case u is
            // the parameter along seg1 and t the one along seg2. Both must lie in 0..1 inclusive,
            // and the single point is taken on seg1.
            if (rr > sqrEps * sqr_len_r * sqr_len_s)
            {
                double u = cross_qs / cross_rs;

                if (u < 0.0f || u > 1.0f)
                {
                    return 0;
                }

                double t = cross_qp / cross_rs;

                if (t < 0.0f || t > 1.0f)
                {
                    return 0;
                }

                resultPoints[0] = seg1.Item1 + r * u;
                return 1;
            }

            double len_p = q.LengthSquared;

            // The segments are parallel here. If q is not collinear with r within the same
            // relative tolerance, they lie on separate lines and cannot meet.
            if (cross_qp * cross_qp > sqrEps * sqr_len_r * len_p)
            {
                return 0;
            }

            // The segments are collinear, so seg2's endpoints are projected onto seg1's parameter,
            // on which seg1 spans 0..1. For example, seg1 (0,0)-(2,0) and seg2 (1,0)-(4,0) give u0
            // 0.5 and u1 2. The overlap is 0.5..1, so the points (1,0) and (2,0) are returned.
            double u0 = System.Windows.Vector.Multiply(r, q) / sqr_len_r;
            double u1 = u0 + System.Windows.Vector.Multiply(r, s) / sqr_len_r;

            double t0 = System.Math.Min(u0, u1);
            double t1 = System.Math.Max(u0, u1);

            double[] ur = new double[2];
            var intvCnt = FindInterval(0, 1, t0, t1, ur);

            for (var i = 0; i < intvCnt; i++)
            {
                resultPoints[i] = seg1.Item1 + r * ur[i];
            }

            return intvCnt;
        }

        /// <summary>
        /// Intersects [u0,u1] with [v0,v1]. It returns 0 when they are disjoint, and 1 when they
        /// only touch at an end (u1 equal to v0, or u0 equal to v1). Otherwise it returns 2 and
        /// stores the overlap's low and high ends. For example, [0,1] and [1,3] give a single
        /// value, 1.
        /// </summary>
        private int FindInterval(
            double u0, double u1, double v0, double v1, double[] result)
        {
            if (u1 < v0 || u0 > v1)
            {
                return 0;
            }

            if (u1 > v0)
            {
                if (u0 < v1)
                {
                    if (u0 < v0)
                    {
                        result[0] = v0;
                    }
                    else
                    {
                        result[0] = u0;
                    }

                    if (u1 > v1)
                    {
                        result[1] = v1;
                    }
                    else
                    {
                        result[1] = u1;
                    }

                    return 2;
                }
                else
                {
                    result[0] = u0;
                    return 1;
                }
            }
            else
            {
                result[0] = u1;
                return 1;
            }
        }
    }

}
