/*
 * Geometry helpers: a square box around a point, and snapping each coordinate to a grid.
 */
using Melnotro.Sch.Base;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Utils
{
    public static class GeomUtils
    {
        /// <summary>
        /// The box spans size on each side, so point (5,5) with size 2 gives corners (3,3) and
        /// (7,7).
        /// </summary>
        public static Box2 Extend(Point point, int size)
        {
            return new Box2(new Point(point.X - size, point.Y - size), new Point(point.X + size, point.Y + size));
        }

        public static Point SnapToGrid(this Point point, int grid)
        {
            return new Point(point.X.SnapToGrid(grid), point.Y.SnapToGrid(grid));
        }
    }
}
