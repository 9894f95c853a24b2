/*
 * String helpers as extension methods: substring tests with a chosen comparison, joining, regex
 * splitting and quote stripping.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string value, System.StringComparison comparison)
        {
            Guard.AgainstNull(source, "source");
            Guard.AgainstNull(value, "value");

            // IndexOf returns 0 for an empty value, so an empty value is always reported as
            // contained.
            return source.IndexOf(value, comparison) >= 0;
        }

        public static bool ContainsAll(this string source, params string[] values)
        {
            Guard.AgainstNull(source, "source");
            // With no values, All returns true.
            return values.All(v => source.Contains(v));
        }

        public static bool ContainsAll(this string source, System.StringComparison comparison, params string[] values)
        {
            return values.All(v => source.Contains(v, comparison));
        }

        public static string Join(string separator, params string[] value)
        {
            return string.Join(separator, value);
        }

        public static string Unquote(this string text, string quote = "\"")
        {
            if (text == null)
            {
                return null;
            }

            // Requiring room for two quotes keeps a lone quote mark from counting as both ends;
            // "abc" in quotes gives abc, and text quoted on one side only comes back unchanged.
            return (text.Length >= quote.Length * 2 && text.StartsWith(quote) && text.EndsWith(quote))
                ? text.Substring(quote.Length, text.Length - quote.Length * 2)
                : text;
        }

        public static string[] RegexSplit(this string text, string pattern, RegexOptions options = RegexOptions.None)
        {
            return Regex.Split(text, pattern, options);
        }
    }
}
