/*
 * Parses doubles with the invariant culture and NumberStyles.Any, so "1,234.5" gives 1234.5
 * whatever the UI culture; the object overload parses ToString() and throws on null.
 */
using System.Globalization;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public static class NumericParser
	{
		public static bool TryParseToDoubleInvariant(string arg, out double value)
		{
			return double.TryParse(arg, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
		}

		public static bool TryParseToDoubleInvariant(object arg, out double value)
		{
			return TryParseToDoubleInvariant(arg.ToString(), out value);
		}
	}
}
