/*
 * Formats decimals to a fixed number of places, rounding first with the chosen midpoint rule and
 * using the current culture when no provider is given.
 */
using System;
using System.Globalization;

namespace MELMELIA.Common
{
    public static class DecimalExtensions
    {
        public static string ToTwoDpString(this decimal value, MidpointRounding style = MidpointRounding.ToEven, IFormatProvider provider = null)
        {
            var r = Math.Round(value, 2, style);
            return r.ToString("0.00", provider ?? CultureInfo.CurrentCulture);
        }

        public static string ToNDpString(this decimal value, int dp, MidpointRounding style = MidpointRounding.ToEven, IFormatProvider provider = null)
        {
            // Example: dp 3 builds the format 0.000, and with ToEven rounding 2.0005 becomes
            // 2.000.
            var fmt = "0." + new string('0', dp);
            var r = Math.Round(value, dp, style);
            return r.ToString(fmt, provider ?? CultureInfo.CurrentCulture);
        }
    }
}
