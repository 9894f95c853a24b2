using System.Windows.Media;

namespace Melnotro.Edp.UI.Utils
{
    public static class ColorUtils
    {
        /// <summary>
        /// A vault lifecycle state colour, 0xRRGGBB, as an opaque WPF colour.
        /// </summary>
        public static Color PcbColorToColor(uint color)
        {
            return Color.FromRgb((byte)(color >> 16), (byte)(color >> 8), (byte)color);
        }
    }
}
