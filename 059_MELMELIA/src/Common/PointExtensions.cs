/*
 * Lets a Point be deconstructed into its coordinates, as in var (x, y) = point.
 */
using System.Drawing;

namespace MELMELIA.Common
{
    /// <summary>
    /// Point helper functions
    /// </summary>
    public static class PointExtensions
    {
        public static void Deconstruct(this System.Drawing.Point point, out int x, out int y)
        {
            x = point.X;
            y = point.Y;
        }
    }
}
