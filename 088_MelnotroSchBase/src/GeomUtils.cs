/*
 * Geometry helpers for schematic coordinates: a tolerance-based double comparison, snapping an
 * integer to the nearest grid multiple, and the distance and midpoint between two TLocation
 * points. The methods share no state.
 */
using System;

namespace Melnotro.Sch.Base
{
    public static class GeomUtils
    {
        public const double DoubleTolerance = 1e-06;

        public static bool RealNumEqual(double r1, double r2)
        {
            return Math.Abs(r1 - r2) < DoubleTolerance;
        }
        
        public static int SnapToGrid(int location, int gridSize)
        {
            // A gridSize of zero throws DivideByZeroException. Example with grid 5: 7 leaves 2,
            // which is not above 2, so it snaps down to 5; 8 leaves 3, so it snaps up to 10. An
            // exact half rounds down.
            int num = location % gridSize;
            if (num == 0)
            {
                return location;
            }
            
            // The C# remainder keeps the dividend's sign, so -7 gives -2. It is shifted to 3, and
            // -7 then snaps to -5.
            if (num < 0)
            {
                num += gridSize;
            }
            
            return location + ((num > gridSize / 2) ? (gridSize - num) : (-num));
        }

        public static double CalculateDistance(rt_basic.TLocation point1, rt_basic.TLocation point2)
        {
            // Axis-aligned points return the plain coordinate difference without a square root.
            if (point1.X == point2.X)
            {
                return Math.Abs(point1.Y - point2.Y);
            }

            if (point1.Y == point2.Y)
            {
                return Math.Abs(point1.X - point2.X);
            }
            
            double xDiff = point2.X - point1.X;
            double yDiff = point2.Y - point1.Y;
            //х - горизонталь, у - вертикаль
            return Math.Sqrt(xDiff*xDiff + yDiff*yDiff);
        }

        /// <summary>
        /// Вычисляет точку по середине отрезка между двумя точками
        /// </summary>
        public static rt_basic.TLocation CalculateCenter(rt_basic.TLocation point1, rt_basic.TLocation point2)
        {
            rt_basic.TLocation point = new rt_basic.TLocation();
            
            if (point1.X == point2.X)
            {
                point.X = point1.X;
                point.Y = Math.Min(point1.Y, point2.Y) + (Math.Abs(point1.Y - point2.Y) / 2);
            }
            else if (point1.Y == point2.Y)
            {
                point.X = Math.Min(point1.X, point2.X) + (Math.Abs(point1.X - point2.X) / 2);
                point.Y = point1.Y;
            }
            else
            {
                // Each branch uses the same per-axis formula. On an equal axis it reduces to that
                // shared coordinate.
                point.X = Math.Min(point1.X, point2.X) + (Math.Abs(point1.X - point2.X) / 2);
                point.Y = Math.Min(point1.Y, point2.Y) + (Math.Abs(point1.Y - point2.Y) / 2);
            }
            
            return point;
        }
    }
}
