/*
 * Maps a WPF font stretch to the matching DirectWrite stretch as an extension method. It compares
 * the value against each named WPF stretch in turn and returns the first match.
 */
using System.Windows;

using FontStretch = SharpDX.DirectWrite.FontStretch;

namespace Melnotro.GeometryMaker
{
	public static class FontStretchHelper
	{
		public static FontStretch ToDirectX(this System.Windows.FontStretch fontStretch)
		{
			if (fontStretch == System.Windows.FontStretches.Normal)
			{
				return FontStretch.Normal;
			}
			if (fontStretch == System.Windows.FontStretches.Condensed)
			{
				return FontStretch.Condensed;
			}
			if (fontStretch == System.Windows.FontStretches.Expanded)
			{
				return FontStretch.Expanded;
			}
			if (fontStretch == System.Windows.FontStretches.ExtraCondensed)
			{
				return FontStretch.ExtraCondensed;
			}
			if (fontStretch == System.Windows.FontStretches.ExtraExpanded)
			{
				return FontStretch.ExtraExpanded;
			}
			if (fontStretch == System.Windows.FontStretches.Medium)
			{
				return FontStretch.Medium;
			}
			if (fontStretch == System.Windows.FontStretches.SemiCondensed)
			{
				return FontStretch.SemiCondensed;
			}
			if (fontStretch == System.Windows.FontStretches.SemiExpanded)
			{
				return FontStretch.SemiExpanded;
			}
			if (fontStretch == System.Windows.FontStretches.UltraCondensed)
			{
				return FontStretch.UltraCondensed;
			}
			if (fontStretch == System.Windows.FontStretches.UltraExpanded)
			{
				return FontStretch.UltraExpanded;
			}
			// Any stretch that equals none of the named values falls back to Normal rather than
			// the nearest named stretch; an example is one built from an arbitrary OpenType value.
			return FontStretch.Normal;
		}
	}
}
