using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace VaultExplorer.Common.Utils
{
    /// <summary>
    /// Values of the vault's typed (unit) parameters as users write them: a number with an
    /// optional metric prefix and unit ("4.7k", "100nF"), a range "a..b", or a bound "&lt;x",
    /// "&lt;=x", "&gt;x", "&gt;=x". A text parameter takes any text.
    /// </summary>
    public static class Validate
    {
        private static readonly Regex Number = new Regex(@"^\s*([+-]?(?:\d+\.?\d*|\.\d+)(?:[eE][+-]?\d+)?)\s*([fpnuµmkKMGT])?[^<>]*$");
        private static readonly Dictionary<char, int> ParsePrefixes = new Dictionary<char, int>
        {
            { 'f', -15 }, { 'p', -12 }, { 'n', -9 }, { 'u', -6 }, { 'µ', -6 }, { 'm', -3 }, { 'k', 3 }, { 'K', 3 }, { 'M', 6 }, { 'G', 9 }, { 'T', 12 },
        };
        private static readonly Dictionary<char, int> DisplayPrefixes = ParsePrefixes.Where(p => p.Key != 'µ' && p.Key != 'K').ToDictionary(p => p.Key, p => p.Value);

        public static bool TryGetRangeValue(string text, string typeName, out double minValue, out double maxValue, out bool minInclude, out bool maxInclude)
        {
            minValue = double.NegativeInfinity;
            maxValue = double.PositiveInfinity;
            minInclude = maxInclude = true;
            if (IsText(typeName))
            {
                return true;
            }
            var value = (text ?? string.Empty).Trim();
            if (value.Length == 0)
            {
                return false;
            }
            var range = value.IndexOf("..", StringComparison.Ordinal);
            if (range >= 0)
            {
                return TryGetValue(value.Substring(0, range), out minValue) && TryGetValue(value.Substring(range + 2), out maxValue) && minValue <= maxValue;
            }
            if (value.StartsWith("<", StringComparison.Ordinal))
            {
                maxInclude = value.StartsWith("<=", StringComparison.Ordinal);
                return TryGetValue(value.Substring(maxInclude ? 2 : 1), out maxValue);
            }
            if (value.StartsWith(">", StringComparison.Ordinal))
            {
                minInclude = value.StartsWith(">=", StringComparison.Ordinal);
                return TryGetValue(value.Substring(minInclude ? 2 : 1), out minValue);
            }
            if (!TryGetValue(value, out minValue))
            {
                return false;
            }
            maxValue = minValue;
            return true;
        }

        /// <summary>
        /// A number as a typed parameter shows it: with the metric prefix that leaves 1 to 999
        /// before the point, e.g. 4700 gives "4.7k".
        /// </summary>
        public static bool TryGetDisplayValue(double value, string typeName, out string text)
        {
            text = string.Empty;
            if (IsText(typeName) || double.IsNaN(value) || double.IsInfinity(value))
            {
                return false;
            }
            var exponent = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
            exponent = Math.Max(-15, Math.Min(12, exponent));
            var prefix = DisplayPrefixes.FirstOrDefault(p => p.Value == exponent).Key;
            text = exponent == 0 || prefix == default(char)
                ? value.ToString("G6", CultureInfo.InvariantCulture)
                : (value / Math.Pow(10, exponent)).ToString("G6", CultureInfo.InvariantCulture) + prefix;
            return true;
        }

        private static bool IsText(string typeName)
        {
            return string.Equals(typeName, Helpers.ParameterTypes.Keys.First(), StringComparison.Ordinal);
        }

        /// <summary>
        /// The number at the start of the text, scaled by the metric prefix after it; the unit
        /// letters that follow are not part of the value.
        /// </summary>
        private static bool TryGetValue(string text, out double value)
        {
            var match = Number.Match(text);
            if (!match.Success || !double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
                return false;
            }
            if (match.Groups[2].Success)
            {
                value *= Math.Pow(10, ParsePrefixes[match.Groups[2].Value[0]]);
            }
            return true;
        }
    }
}
