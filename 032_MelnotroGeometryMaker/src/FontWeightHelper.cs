/*
 * Maps a WPF font weight to a DirectWrite weight by comparing it against each named WPF weight in
 * turn. WPF alias names resolve to one DirectWrite weight: Normal and Regular give Regular,
 * DemiBold gives SemiBold, Heavy gives Black, UltraBold gives ExtraBold, UltraLight gives
 * ExtraLight and UltraBlack gives ExtraBlack.
 */
using System.Windows;

using FontWeight = SharpDX.DirectWrite.FontWeight;

namespace Melnotro.GeometryMaker
{
	public static class FontWeightHelper
	{
		public static FontWeight ToDirectX(this System.Windows.FontWeight fontWeight)
		{
			if (fontWeight == System.Windows.FontWeights.Normal)
			{
				return FontWeight.Regular;
			}
			if (fontWeight == System.Windows.FontWeights.Bold)
			{
				return FontWeight.Bold;
			}
			if (fontWeight == System.Windows.FontWeights.Black)
			{
				return FontWeight.Black;
			}
			if (fontWeight == System.Windows.FontWeights.DemiBold)
			{
				return FontWeight.SemiBold;
			}
			if (fontWeight == System.Windows.FontWeights.ExtraBlack)
			{
				return FontWeight.ExtraBlack;
			}
			if (fontWeight == System.Windows.FontWeights.ExtraBold)
			{
				return FontWeight.ExtraBold;
			}
			if (fontWeight == System.Windows.FontWeights.ExtraLight)
			{
				return FontWeight.ExtraLight;
			}
			if (fontWeight == System.Windows.FontWeights.Heavy)
			{
				return FontWeight.Black;
			}
			if (fontWeight == System.Windows.FontWeights.Light)
			{
				return FontWeight.Light;
			}
			if (fontWeight == System.Windows.FontWeights.Medium)
			{
				return FontWeight.Medium;
			}
			if (fontWeight == System.Windows.FontWeights.Regular)
			{
				return FontWeight.Regular;
			}
			if (fontWeight == System.Windows.FontWeights.SemiBold)
			{
				return FontWeight.SemiBold;
			}
			if (fontWeight == System.Windows.FontWeights.Thin)
			{
				return FontWeight.Thin;
			}
			if (fontWeight == System.Windows.FontWeights.UltraBlack)
			{
				return FontWeight.ExtraBlack;
			}
			if (fontWeight == System.Windows.FontWeights.UltraBold)
			{
				return FontWeight.ExtraBold;
			}
			if (fontWeight == System.Windows.FontWeights.UltraLight)
			{
				return FontWeight.ExtraLight;
			}
			// A weight that matches no named value, such as one built from an arbitrary OpenType
			// number, returns Normal rather than the closest named weight.
			return FontWeight.Normal;
		}
	}
}
