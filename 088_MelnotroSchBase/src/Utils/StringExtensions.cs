/*
 * Small string extension methods for quote checks, trimming and splitting used elsewhere in the
 * library.
 */
using System.Collections.Generic;
using System.Text;
using System;

namespace Melnotro.Sch.Base.Utils
{
    public static class StringExtensions
    {
        // .Net framework 4.0 doesn't have this overload
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            // A null or empty source returns false even when value is empty.
            return !string.IsNullOrEmpty(source) && source.IndexOf(value, comparisonType) >= 0;
        }

        public static bool IsAsterisk(this string source)
        {
            return !string.IsNullOrEmpty(source) && source.Length == 1 && source.Equals("*");
        }

        public static bool IsInQuotes(this string source)
        {
            // Needs at least two characters, so a lone '"' is not treated as quoted.
            return source != null && source.Length >= 2 && source[0] == '\"' && source[source.Length - 1] == '\"';
        }

        public static bool IsInApostrophes(this string value)
        {
            return value != null && value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'';
        }

        public static string Unquote(this string source)
        {
            // Removes exactly one outer pair of double quotes; anything else is returned as is.
            if (!source.IsInQuotes())
                return source;

            return source.Substring(1, source.Length - 2);
        }

        public static string RemoveLeadingBackslash(this string source)
        {
            if (string.IsNullOrEmpty(source))
                return source;

            // Removes only one leading backslash, so "\\x" becomes "\x".
            if (!source.StartsWith(@"\"))
                return source;

            return source.Substring(1);
        }

        public static string FirstCharToUpper(this string source)
        {
            if (string.IsNullOrEmpty(source))
                return source;

            // Upper-cases the first character with the current culture's rules.
            return source[0].ToString().ToUpper() + source.Substring(1);
        }

        /// <summary>
        /// Consecutive or trailing delimiters produce no empty entries: "a,,b," split on commas
        /// gives "a" and "b".
        /// </summary>
        public static List<string> SplitByPredicate(this string source, Predicate<char> isDelimeterPredicate)
        {
            List<string> words = new List<string>();
            StringBuilder sb = null;

            foreach (char c in source)
            {
                if (isDelimeterPredicate(c))
                {
                    if (sb != null)
                    {
                        words.Add(sb.ToString());
                        sb = null;
                    }
                    continue;
                }
                if (sb == null)
                {
                    sb = new StringBuilder();
                }
                sb.Append(c);
            }

            if (sb != null)
                words.Add(sb.ToString());

            return words;
        }
    }
}
