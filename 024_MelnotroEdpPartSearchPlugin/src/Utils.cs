/*
 * Converts a WPF media color to a System.Drawing color, keeping alpha and all RGB channels.
 */
using SysW = System.Windows;

namespace Melnotro.Edp.PartSearch.Plugin
{
	internal static class Utils
	{
		public static System.Drawing.Color ConvertColor(System.Windows.Media.Color color)
		{
			return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
		}
	}
}
