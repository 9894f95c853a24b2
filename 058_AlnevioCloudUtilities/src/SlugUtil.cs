using System;
using System.Linq;
using System.Text;

namespace Alnevio.Cloud.Utilities
{
    /// <summary>
    /// Builds URL slugs from free text: ASCII letters and digits are kept, separators collapse into
    /// single dashes, and output stops once it reaches 140 characters.
    /// </summary>
    public static class SlugUtil
    {
        /// <summary>
        /// These characters survive into the slug as themselves rather than turning into dashes or
        /// being dropped.
        /// </summary>
        private static readonly char[] KeepOrgChars = { '&', '+' };
        public static string Create(params string[] values)
        {
            return Create(true, string.Join("-", values));//Join the words with a '-' to create the slug.
        }
        public static string Create(bool toLower, params string[] values)
        {
            return Create(toLower, string.Join("-", values));//Join the words with a '-' to create the slug.
        }
        /// <summary>
        /// Use this when '&amp;' and '+' must act as separators instead of being kept in the slug.
        /// </summary>
        public static string CreateWithoutKeepOrgChars(bool toLower, string value)
        {
            if (value != null)
            {
                foreach (char orgChar in KeepOrgChars)
                {
                    // Turning them into '-' lets the dash collapsing below treat "a & b" as "a-b"
                    // instead of producing "a-&-b".
                    value = value.Replace(orgChar, '-');//Replace inpot & and + char ,otherwise join will be -+-.
                }
            }
            return Create(toLower, value);
        }
        /// <summary>
        /// Returns an empty string for null input. Leading and trailing separators never produce a
        /// dash, so "  Hello, World. " gives "hello-world".
        /// </summary>
        public static string Create(bool toLower, string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // FormKD splits accented letters into a base letter plus a combining mark, so "é"
            // keeps its "e" while the mark falls through to the drop branch.
            string normalized = value.Normalize(NormalizationForm.FormKD);//Normalize the value.
            int length = normalized.Length;
            // A pending dash is only written when a kept character follows, so runs of separators
            // become one dash and trailing separators add nothing.
            bool prevDash = false;//Prevent dashes in sequence.

            var sb = new StringBuilder(length);

            char c;
            for (int i = 0; i < length; i++)
            {
                c = normalized[i];
                if (c >= 'a' && c <= 'z' || c >= '0' && c <= '9')//Allowed characters.
                {
                    if (prevDash)//If previous is a '-' and the current is a new character.
                    {
                        sb.Append('-');//Add the new '-'.
                        prevDash = false;
                    }
                    sb.Append(c);
                }
                else if (c >= 'A' && c <= 'Z')//Change uppercase letters.
                {
                    if (prevDash)//If previous is a '-' and the current is a new character.
                    {
                        sb.Append('-');//Add the new '-'.
                        prevDash = false;
                    }
                    // Tricky way to convert to lowercase
                    // This will not be microsoft recommends, because this is just for English.
                    if (toLower)
                    {
                        // Setting bit 5 maps 'A'..'Z' onto 'a'..'z' (65 | 32 = 97); this is only
                        // valid inside the ASCII range checked above.
                        sb.Append((char)(c | 32));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                else if (c == ' ' || c == ',' || c == '.' || c == '/' ||
                           c == '\\' || c == '-' || c == '_' || c == '=')
                {
                    // Separators seen before any output are ignored, so the slug never starts with
                    // a dash.
                    if (!prevDash && sb.Length > 0)//No dash if first character is one of these.
                    {
                        prevDash = true;
                    }
                }
                else
                {
                    // Any other character is dropped unless it is one of the special cases below.
                    string converted = ConvertEdgeCases(c, toLower);

                    if (converted != null)
                    {
                        if (prevDash)
                        {
                            sb.Append('-');
                            prevDash = false;
                        }
                        sb.Append(converted);
                    }
                }

                // The limit is checked after each append, so a two-character replacement such as
                // "ss" can push the result to 141 characters.
                if (sb.Length >= 140)
                {
                    break;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Maps letters that FormKD does not split into an ASCII base. Returns null to mean the
        /// character is dropped.
        /// </summary>
        private static string ConvertEdgeCases(char c, bool toLower)
        {
            if (KeepOrgChars.Contains(c))
            {
                return c.ToString();
            }

            string converted = null;

            switch (c)
            {
                case 'ı':
                    converted = "i";
                    break;
                case 'ł':
                    converted = "l";
                    break;
                case 'Ł':
                    converted = toLower ? "l" : "L";
                    break;
                case 'đ':
                    converted = "d";
                    break;
                case 'ß':
                    converted = "ss";
                    break;
                case 'ø':
                    converted = "o";
                    break;
                case 'Þ':
                    converted = "th";
                    break;
            }

            return converted;
        }
    }
}
