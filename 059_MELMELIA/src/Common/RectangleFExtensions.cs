using System.Drawing;

namespace MELMELIA.Common
{
    /// <summary>
    /// RectangleF helper functions.
    /// </summary>
    public static class RectangleFExtensions
    {
        /// <summary>
        /// Centres point of rectangle.
        /// </summary>
        public static PointF Centre(this RectangleF rect)
        {
            // The same midpoint holds for negative widths or heights.
            return new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
        }
    }
}
