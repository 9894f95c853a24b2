/*
 * Turns an angle in degrees into display text with four decimals and a degree sign, and parses
 * user text back into a double. Zero maps to empty text, and empty or unparsable text maps back to
 * zero.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

#pragma warning disable 1591
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    /// <summary>
    /// Converter for angle
    /// </summary>
    public static class AngleConverter
    {
        private const int Precision = 4;
        private const string DegreeSuffix = "°";

        /// <summary>
        /// Zero gives an empty string rather than "0.0000°", and ConvertTo reads that back as 0.
        /// Example: 45.123456 rounds to 45.1235 and becomes "45.1235°".
        /// </summary>
        public static string ConvertFrom(double value)
        {
            double roundedValue = value;
            if (roundedValue == 0.0)
            {
                return string.Empty;
            }

            return DoubleToString(Math.Round(roundedValue, AngleConverter.Precision), 4) + DegreeSuffix;
        }

        public static double ConvertTo(string value)
        {
            // Latin letters and slashes are stripped first, so typed units such as "deg" vanish; a
            // null value makes Regex.Replace throw.
            var letterRegex = new Regex("[a-zA-Z/]");
            string entry = letterRegex.Replace(value, "");

            if (entry.EndsWith(DegreeSuffix, StringComparison.OrdinalIgnoreCase))
            {
                entry = entry.Replace(DegreeSuffix, "");
            }

            entry = entry.Trim(new[] { ' ' });
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return 0;
            }

            // The comma becomes a decimal point because the invariant culture with
            // NumberStyles.Any would read "45,5" as the grouped number 455; after the swap it
            // yields 45.5.
            entry = entry.Replace(",", ".");

            double dColumnWidth;
            if (double.TryParse(entry, NumberStyles.Any, CultureInfo.InvariantCulture, out dColumnWidth))
            {
                return dColumnWidth;
            }

            return 0;
        }
        private static string DoubleToString(double value, int precision)
        {
            string format = string.Format("F{0}", precision);
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
