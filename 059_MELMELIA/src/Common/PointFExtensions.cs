/*
 * Rounds a PointF to a Point by adding 0.5 and truncating toward zero: 2.5 gives 3, but -1.7 gives
 * -1.
 */
using System.Drawing;

using Microsoft.Win32;


namespace MELMELIA.Common
{
    /// <summary>
    /// PointF helper functions.
    /// </summary>
    public static class PointFExtensions
    {
        public static Point ToInt(this PointF point)
        {
            return new Point((int)(point.X+0.5f), (int)(point.Y+0.5f));
        }
    }
}
