using System;
using System.Globalization;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    /// <summary>
    ///     Utils class for different helpers.
    /// </summary>
    public partial class Utils
    {
        /// <summary>
        ///     Session GUID for offline server.
        /// </summary>
        public const string OfflineSessionId = "-1";

        /// <summary>
        ///     Tries to parse double from string.
        /// </summary>
        /// <param name="value">Input string.</param>
        /// <param name="doubleValue">Parsed value.</param>
        /// <returns>True if parsed successfully.</returns>
        public static bool TryParseDouble(string value, out double doubleValue)
        {
            // Null or empty input returns false with a value of 0, without calling the parser.
            if (string.IsNullOrEmpty(value))
            {
                doubleValue = 0;
                return false;
            }

            // Commas become dots so both "3,3" and "3.3" parse as 3.3 under the invariant culture;
            // this also means a comma can never act as a thousands separator.
            return double.TryParse(
                value.Replace(',', '.'), 
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out doubleValue);
        }
    }
}
