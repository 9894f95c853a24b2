using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    public static class UInt32Extensions
    {
        /// <summary>
        /// Attempts to parse the passed string value, with the option that the string
        /// may represent a hex value prefixed by the string '0x' (and also permits
        /// leading/trailing whitespace).
        /// </summary>
        /// <param name="value">The text to parse e.g. "500" or "0x500"</param>
        /// <param name="result">Receives the value on success i.e. the function returns <c>true</c></param>
        /// <returns><c>true</c> if the text could be parsed, otherwise <c>false</c>.</returns>
        public static bool TryParsePossibleHex(string value, out uint result)
        {
            NumberStyles style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;

            string text = value;
            // Only a leading "0x", with optional whitespace around it, selects hex; "  0x 1F "
            // parses as 31.
            var match = Regex.Match(text, @"^\s*0x\s*(.*)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                text = match.Groups[1].Value;
                style |= NumberStyles.AllowHexSpecifier;
            }

            // With the hex style, digits after the prefix are read as hex, so "0x10" gives 16
            // while "10" gives 10.
            return UInt32.TryParse(text, style, CultureInfo.CurrentCulture, out result);
        }
    }
}
