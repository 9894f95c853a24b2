using System.Text.RegularExpressions;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// Extension methods for <c>string</c> for use in implementations of <see cref="XJEaseDocTag"/>.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// Converts a value into a version suitable for writing to a <see cref="Warning"/>. Non-alphanumeric characters are replaced with '?'.
        /// </summary>
        /// <returns>The sanitised version of <paramref name="value"/>.</returns>
        public static string Sanitise(this string value)
        {
            // Every character outside space, ASCII letters, digits, '_', '<', '>' and '@' becomes
            // '?'; for example "a+b" gives "a?b".
            var sanitised = Regex.Replace(value, @"[^ A-Za-z0-9_<>@]", "?");
            // The result is cut to 50 characters.
            return sanitised.Substring(0, Math.Min(sanitised.Length, 50)) ?? "";
        }
    }
}
