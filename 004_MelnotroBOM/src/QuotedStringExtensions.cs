using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melnotro.BOM
{
    /// <summary>
    /// Quoting of values inside delimited strings: a value that contains a special character (or the quote itself)
    /// is wrapped in quotes, with inner quotes doubled.
    /// </summary>
    public static class QuotedStringExtensions
    {
        public static string QuoteIfNeeded(this string value, char quoteChar, params char[] specialChars)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            if (value.IndexOf(quoteChar) < 0 && value.IndexOfAny(specialChars) < 0)
                return value;
            return Quote(value, quoteChar);
        }

        public static string Quote(this string value, char quoteChar)
        {
            var quote = quoteChar.ToString();
            return quote + value.Replace(quote, quote + quote) + quote;
        }

        /// <summary>
        /// Removes the surrounding quotes and undoubles inner quotes; a value that is not quoted is returned as is.
        /// </summary>
        public static string Unquote(this string value, char quoteChar)
        {
            if (value == null || value.Length < 2 || value[0] != quoteChar || value[value.Length - 1] != quoteChar)
                return value;
            var quote = quoteChar.ToString();
            return value.Substring(1, value.Length - 2).Replace(quote + quote, quote);
        }

        public static IEnumerable<string> SplitQuoted(this string value, char separator, char quoteChar)
        {
            return value.SplitQuoted(new[] { separator }, quoteChar);
        }

        /// <summary>
        /// Splits at the separators that are not inside quotes and unquotes each part. An empty string gives no parts.
        /// </summary>
        public static IEnumerable<string> SplitQuoted(this string value, char[] separators, char quoteChar)
        {
            return value.SplitOutsideQuotes(separators, quoteChar).Select(part => part.Unquote(quoteChar));
        }

        /// <summary>
        /// Splits at the separators that are not inside quotes; the parts keep their quotes.
        /// </summary>
        public static IEnumerable<string> SplitOutsideQuotes(this string value, char[] separators, char quoteChar)
        {
            if (string.IsNullOrEmpty(value))
                yield break;

            var part = new StringBuilder();
            var quoted = false;
            foreach (var c in value)
            {
                if (c == quoteChar)
                {
                    // A doubled quote inside a quoted part toggles twice and so keeps the part quoted.
                    quoted = !quoted;
                    part.Append(c);
                }
                else if (!quoted && separators.Contains(c))
                {
                    yield return part.ToString();
                    part.Clear();
                }
                else
                {
                    part.Append(c);
                }
            }
            yield return part.ToString();
        }
    }
}
