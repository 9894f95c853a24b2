/*
 * Formats floats with the invariant culture, so the decimal separator is always a dot.
 */
using System.Globalization;

namespace Melnotro.GeometryMaker.SVG
{
	internal static class SvgExtensions
	{
		public static string ToInvariantStr(this float value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
