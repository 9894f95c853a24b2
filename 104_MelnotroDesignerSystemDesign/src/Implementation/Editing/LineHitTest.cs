/*
 * Tests whether a point lies within a tolerance of the straight segment between two end points.
 */
using System;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{

    using Math = System.Math;
    public sealed class LineHitTest : IHitTestable
    {
        public LineHitTest(Point point1, Point point2, double tolerance = 1)
        {
            this.point1 = point1;
            this.point2 = point2;
            this.tolerance = tolerance;
        }

        public bool HitTest(Point point)
        {
            double minX = Math.Min(point1.X, point2.X);
            double minY = Math.Min(point1.Y, point2.Y);
            double maxX = Math.Max(point1.X, point2.X);
            double maxY = Math.Max(point1.Y, point2.Y);

            double a = point2.X - point1.X;
            double b = point2.Y - point1.Y;

            // If the segment spans more than the tolerance in X, the line's Y at the point's X is
            // compared with the point's Y: for (0,0) to (10,10), the point (4,4.5) gives line Y 4,
            // which is 0.5 away and so a hit at tolerance 1.
            if (Math.Abs(a) > tolerance)
            {
                if (point.X > minX && point.X < maxX)
                {
                    if (Math.Abs(point1.Y + b*(point.X - point1.X)/a - point.Y) < tolerance)
                    {
                        return true;
                    }
                }
            }

            // Steep segments are checked the same way, with X computed from Y; this result is
            // returned directly even when it is false.
            if (Math.Abs(b) > tolerance)
            {
                if (point.Y > minY && point.Y < maxY)
                {
                    return Math.Abs(point1.X + a*(point.Y - point1.Y)/b - point.X) < tolerance;
                }
            }

            // Otherwise only closeness to either end point counts.
            return PointHelper.IsNearby(point1, point, tolerance) || PointHelper.IsNearby(point2, point, tolerance);
        }

        private readonly double tolerance;
        private Point point1;
        private Point point2;
    }
}
