/*
 * Point tests and conversions: alignment on an axis within a tolerance, a square proximity test,
 * the midpoint, and wrapping a point as a control point.
 */
using System;
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class PointHelper
    {
        /// <summary>
        /// The default tolerance double.Epsilon accepts only exactly equal coordinates.
        /// </summary>
        public static bool IsOnHorizonalLine(this Point first, Point second, double tolerance = double.Epsilon) => Math.Abs(second.Y - first.Y) < tolerance;

        public static bool IsOnVerticalLine(this Point first, Point second, double tolerance = double.Epsilon) => Math.Abs(second.X - first.X) < tolerance;
        
        public static bool IsOnOrthogonalLine(this Point first, Point second, double tolerance = double.Epsilon) => first.IsOnHorizonalLine(second, tolerance) || first.IsOnVerticalLine(second, tolerance);

        /// <summary>
        /// Each axis is checked separately, so (0,0) and (0.9,0.9) count as nearby with the default
        /// 1 even though they are about 1.27 apart.
        /// </summary>
        public static bool IsNearby(this Point first, Point second, double tolerance = 1) => Math.Abs(first.X - second.X) < tolerance && Math.Abs(first.Y - second.Y) < tolerance;

        public static Point MiddlePoint(this Point first, Point second) => new Point((first.X + second.X) / 2.0, (first.Y + second.Y) / 2.0);

        public static ControlPointData ToControlPointData(this Point point, int index, bool active = false, bool hidden = false) 
            => new ControlPointData() {Index = index, Location = point};
    }
}
