/*
 * Builds a Font from a family name and falls back first to a given family, then to the system
 * default font. Every overload funnels into the last one, defaulting to Regular style, point units
 * and the default font's family as fallback.
 */
using System.Drawing;

namespace MELMELIA.Controls
{
	public static class FontFactory
	{
		public static Font Create(string family, float size)
		{
			return Create(family, size, FontStyle.Regular, SystemFonts.DefaultFont.FontFamily);
		}

		public static Font Create(string family, float size, FontStyle style)
		{
			return Create(family, size, style, SystemFonts.DefaultFont.FontFamily);
		}

		public static Font Create(string family, float size, FontFamily fallbackFamily)
		{
			return Create(family, size, FontStyle.Regular, fallbackFamily);
		}

		public static Font Create(string family, float size, FontStyle style, FontFamily fallbackFamily)
		{
			return Create(family, size, style, GraphicsUnit.Point, fallbackFamily);
		}

		public static Font Create(string family, float size, FontStyle style, GraphicsUnit unit, FontFamily fallbackFamily)
		{
			try
			{
				var ret = new Font(family, size, style, unit);
				// A Font whose Name differs from the requested family is treated as a
				// substitution, so the code moves on to the fallback just as it does when an
				// ArgumentException is thrown.
				if (ret.Name == family)
				{
					return ret;
				}
			}
			catch (System.ArgumentException) {}

			try
			{
				return new Font(fallbackFamily, size, style, unit);
			}
			catch (System.ArgumentException)
			{
				// Last resort when the fallback family also fails.
				return SystemFonts.DefaultFont;
			}
		}
	}
}
