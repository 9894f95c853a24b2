using System.Drawing;

namespace Melnotro.Edp.Search.Common.View.Utils
{
    /// <summary>
    /// The screen's dots per inch (96 at 100% scaling).
    /// </summary>
    public static class DpiHelper
    {
        public static float DpiX => Read(g => g.DpiX);

        public static float DpiY => Read(g => g.DpiY);

        private static float Read(System.Func<Graphics, float> value)
        {
            using (var graphics = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                return value(graphics);
            }
        }
    }
}
