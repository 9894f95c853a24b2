/*
 * Case-insensitive ordinal string tests that treat a null string as a non-match instead of
 * throwing.
 */
using System;

namespace FPGA.PinMapper.Helpers
{
    internal static class StringHelper
    {
        /// <summary>
        /// Ordinal comparison ignoring case; two nulls are equal and a null against a non-null is
        /// not.
        /// </summary>
        internal static bool SameText(this string str1, string str2)
        {
            return String.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool StartsWithIgnoreCase(this string str, string value)
        {
            // A null string gives false; a null value is passed to String.StartsWith, which throws
            // for null.
            return str == null ? false :
                   str.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool EndsWithIgnoreCase(this string str, string value)
        {
            return str == null ? false :
                   str.EndsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool ContainsIgnoreCase(this string str, string value)
        {
            // An empty string gives false even for an empty value, where IndexOf alone would
            // return 0.
            return String.IsNullOrEmpty(str) ? false :
                   str.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
