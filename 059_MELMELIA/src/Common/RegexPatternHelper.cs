/*
 * Turns comma-separated wildcard lists into .NET regular expression text, and strips whitespace
 * from regex strings. CompilePattern escapes each list entry, swaps the escaped wildcard
 * characters for regex classes and joins the entries as alternatives, adding anchors per entry as
 * MatchOptions asks.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    public static class RegexPatternHelper
    {
        [Flags]
        public enum MatchOptions
        {
            None = 0,
            MatchStart = 1 << 0,
            MatchEnd = 1 << 1,
            // Empty entries of the list are left out, and a list with only empty entries matches nothing.
            NoEmptyResult = 1 << 2,
        }

        public static string CompilePattern(string pattern)
        {
            return CompilePattern(pattern, MatchOptions.None);
        }

        public static string CompilePattern(string pattern, MatchOptions option)
        {
            StringBuilder s = new StringBuilder();
            bool first = true;
            
            // An empty pattern splits into one empty entry; without NoEmptyResult that gives an
            // empty regex, which matches any input, and "a,,b" gives "a||b".
            string[] lst = pattern.Split(',');
            foreach (string p in lst)
            {
                if ((option & MatchOptions.NoEmptyResult) != 0 && p.Length == 0)
                {
                    continue;
                }

                if (first)
                {
                    first = false;
                }
                else
                {
                    s.Append('|');
                }

                // Anchors go on each entry, not round the whole alternation: "a*,b" with
                // MatchStart and MatchEnd becomes "^a.+$|^b$".
                if ((option & MatchOptions.MatchStart) != 0)
                {
                    s.Append("^");
                }

                // Regex.Escape turns '*' and '#' into "\*" and "\#", so only those escaped forms
                // are swapped: '*' becomes one or more of any character and '#' one or more
                // digits, while '%' is not escaped and is replaced directly.
                s.Append(Regex.Escape(p).Replace(@"\*", ".+").Replace(@"\#", "[0-9]+").Replace("%", "[a-z|A-Z]+"));

                if ((option & MatchOptions.MatchEnd) != 0)
                {
                    s.Append("$");
                }
            }

            if ((option & MatchOptions.NoEmptyResult) != 0 && first)
            {
                // "(?!)" is a negative lookahead of nothing, which fails at every position, so no
                // input matches.
                return "(?!)";
            }

            return s.ToString();
        }

        /// <summary>
        /// Removes whitespace while keeping backslash escapes: a backslash is held back until the
        /// next character is seen, so "\\" passes through intact and its second backslash does not
        /// escape what follows.
        /// </summary>
        public static string CondenseRegexString(string s)
        {
            StringBuilder condensed = new StringBuilder();
            bool wasEscape = false;

            for (int i = 0; i < s.Length; i++)
            {
                if (char.IsWhiteSpace(s[i]))
                {
                    // An escaped space is written as a bare space without its backslash; other
                    // escaped whitespace is skipped and leaves the escape pending for the next
                    // visible character.
                    if (wasEscape && s[i] == ' ')
                    {
                        // A space preceeding a line comment is escaped.  Need to put
                        // these escaped spaces back in so nothing changes.
                        condensed.Append(s[i]);
                        wasEscape = false;
                    }

                    continue;
                }

                if (wasEscape)
                {
                    condensed.Append('\\');
                    wasEscape = false;
                }
                else if (s[i] == '\\')
                {
                    wasEscape = true;
                    continue;
                }

                condensed.Append(s[i]);
            }

            if (wasEscape)
            {
                // s ended in an escaping '\', so make sure this is retained
                condensed.Append('\\');
            }

            return condensed.ToString();
        }
    }
}
