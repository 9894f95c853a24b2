using System.Drawing;

namespace MELMELIA.Common
{
    public static class RectangleExtensions
    {
        /// <summary>The centre point of the rectangle (halves rounded down).</summary>
        public static Point Centre(this Rectangle rect)
        {
            return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }
    }
}
