/*
 * Converts between doubles and engineering-notation strings with unit suffixes such as k, meg, m,
 * u, n and p. ExtendedToEng scales the magnitude into the range of a unit and appends that unit's
 * suffix. EngToExtended first normalises the text. It then asks Val for the longest numeric prefix
 * and the index where parsing stopped. Finally it multiplies by the factor of the letter found at
 * that index.
 */
using System;
using System.Globalization;

namespace Melnotro.Edp.Classes.Utils
{
    public static class AdvSimUtils
    {
        /// <summary>
        /// Format double using engineering US units.
        /// </summary>
        public static string ExtendedToEng(double value)
        {
            // The sign is kept apart so the scaling works on the magnitude; a NaN input fails
            // every comparison below and comes out as "-0.000".
            string str = value >= 0 ? string.Empty : "-";
            value = Math.Abs(value);

            // From 1e21 upward the value is written in exponent form with three decimals and the
            // plus removed, so 2.5e22 gives "2.500e022".
            if (value >= 1.0e21)
                return str + value.ToString("e3", CultureInfo.InvariantCulture).Replace("+", String.Empty);

            string postfix;

            // Each threshold sits just below its power of ten, so a value that would round to 1000
            // of the lower unit moves up: 999.97 gives "1.000k" rather than "1000.0".
            if (value >= 0.9995e18)
            {
                value = value / 1.0e18;
                postfix = "e18";
            }

            else if (value >= 0.9995e15)
            {
                value = value / 1.0e15;
                postfix = "e15";
            }

            else if (value >= 0.9995e12)
            {
                value = value / 1.0e12;
                postfix = "t";
            }

            else if (value >= 0.9995e9)
            {
                value = value / 1.0e9;
                postfix = "g";
            }

            else if (value >= 999500)
            {
                value = value / 1.0e6;
                postfix = "meg";
            }

            else if (value >= 999.5)
            {
                value = value / 1.0e3;
                postfix = "k";
            }

            else if (value >= 0.9995)
            {
                postfix = "";
            }

            else if (value >= 0.0009995)
            {
                value = value / 1.0e-3;
                postfix = "m";
            }

            else if (value >= 9.995e-7)
            {
                value = value / 1.0e-6;
                postfix = "u";
            }

            else if (value >= 9.995e-10)
            {
                value = value / 1.0e-9;
                postfix = "n";
            }

            else if (value >= 9.995e-13)
            {
                value = value / 1.0e-12;
                postfix = "p";
            }

            else if (value >= 9.995e-16)
            {
                value = value / 1.0e-15;
                postfix = "e-15";
            }

            else if (value >= 9.995e-19)
            {
                value = value / 1.0e-18;
                postfix = "e-18";
            }

            else if (value >= 9.995e-22)
            {
                value = value / 1.0e-21;
                postfix = "e-21";
            }

            else if (value >= 9.995e-25)
            {
                value = value / 1.0e-24;
                postfix = "e-24";
            }
            else
            {
                // Magnitudes below 9.995e-25 print as zero but keep the sign, so -1e-30 gives
                // "-0.000".
                value = 0;
                postfix = string.Empty;
            }

            // Decimals shrink as the scaled value grows, giving three significant digits: 4700
            // gives "4.700k", 47000 gives "47.00k" and 470000 gives "470.0k".
            int digitsAfterPoint = 3;

            if (value >= 100)
                digitsAfterPoint = 1;

            else if (value >= 10)
                digitsAfterPoint = 2;

            return str + value.ToString($"F{digitsAfterPoint}", CultureInfo.InvariantCulture) + postfix;
        }

        public static bool EngToExtended(string value, out double result)
        {
            // A comma is accepted as the decimal point, and the text is upper-cased so suffixes
            // match the cases below; a null string throws here.
            value = value.Replace(',', '.').Trim().ToUpper(CultureInfo.InvariantCulture);
            int errPos;
            // Fully numeric text needs no suffix; empty text also lands here, as 0 with success.
            if (Val(value, out result, out errPos)) return true;
            // Zero means nothing numeric preceded errPos, as in "K" or "abc"; a literal "0K" fails
            // here as well.
            if (result == 0) return false;

            // errPos holds the first character the parser rejected. Only that letter picks the
            // multiplier, so "4.7KOHM" gives 4700 and "-4.7K" gives -4700.
            switch (value[errPos])
            {
                case 'T':
                    result = result * 1.0e12;
                    return true;
                case 'G':
                    result = result * 1.0e9;
                    return true;
                case 'M':
                    // M alone is milli, and it is mega only when "MEG" starts exactly at errPos:
                    // "2MEG" gives 2e6, while "2M" gives 0.002.
                    if (value.IndexOf("MEG", StringComparison.Ordinal) == errPos)
                        result = result * 1.0e6;
                    else
                        result = result * 1.0e-3;

                    return true;
                case 'K':
                    result = result * 1.0e3;
                    return true;
                case 'U':
                    result = result * 1.0e-6;
                    return true;
                case 'N':
                    result = result * 1.0e-9;
                    return true;
                case 'P':
                    result = result * 1.0e-12;
                    return true;
                case 'F':
                    result = result * 1.0e-15;
                    return true;
            }

            // Any other letter fails, even though result keeps the parsed prefix: in "1E3K"
            // parsing stops at E, leaving 1.
            return false;
        }

        /// <summary>
        /// On failure, value holds the number of the longest parsable prefix and errorPos the index
        /// in s of the character that ended it.
        /// </summary>
        private static bool Val(string s, out double value, out int errorPos)
        {
            if (string.IsNullOrEmpty(s))
            {
                errorPos = 0;
                value = 0;
                return true;
            }

            if (Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                errorPos = 0;
                return true;
            }

            // s1 is located in s so that errorPos can be given as an index into s; with the
            // trimmed text EngToExtended passes, index is 0.
            var s1 = s.Trim();
            int index = s.IndexOf(s1, StringComparison.Ordinal);
            int length = s1.Length;
            bool hasNumber = false;
            int startIndex;
            // The scan starts at the first digit, so a leading sign is parsed together with it;
            // text without any digit fails with value 0.
            for (startIndex = 0; startIndex < length; ++startIndex)
            {
                if (char.IsDigit(s1[startIndex]))
                {
                    hasNumber = true;
                    break;
                }
            }

            if (!hasNumber)
            {
                value = 0;
                errorPos = 0;
                return false;
            }

            errorPos = startIndex;
            // The prefix grows one character at a time, each parsable prefix replacing value. For
            // "4.7K" it stores 4, 4. and 4.7, then stops at index 3. A prefix valid only once
            // longer, such as "1E" in "1E3", stops the scan early.
            while (errorPos < length)
            {
                double result;
                if (double.TryParse(s1.Substring(0, errorPos + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    value = result;
                    ++errorPos;
                }
                else
                {
                    errorPos = errorPos + index;
                    return false;
                }
            }

            errorPos = 0;
            return false;
        }
    }
}
