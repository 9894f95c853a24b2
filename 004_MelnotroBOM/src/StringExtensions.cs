using System;
using System.Collections.Generic;
using System.Text;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM
{
    public static class StringExtensions
    {
        /// <summary>
        /// One shared instance for equal strings (see <see cref="StringPoolContext"/>); null stays null.
        /// </summary>
        public static string Intern(this string value)
        {
            return value == null ? null : StringPoolContext.Intern(value);
        }

        /// <summary>
        /// Every occurrence of any of the patterns replaced, in one pass, by what the replacement
        /// gives for it (replaced text is not looked at again).
        /// </summary>
        public static string ReplaceEx(this string value, Func<string, string> replacement, params string[] patterns)
        {
            if (string.IsNullOrEmpty(value) || patterns.Length == 0)
                return value;
            var any = string.Join("|", Array.ConvertAll(patterns, System.Text.RegularExpressions.Regex.Escape));
            return System.Text.RegularExpressions.Regex.Replace(value, any, m => replacement(m.Value));
        }

        /// <summary>
        /// The text as it comes out after encoding it with <paramref name="from"/> converted to <paramref name="to"/>
        /// (characters the target encoding lacks are replaced).
        /// </summary>
        public static string ConvertEncoding(this string value, Encoding from, Encoding to)
        {
            if (value == null)
                return null;
            return to.GetString(Encoding.Convert(from, to, from.GetBytes(value)));
        }

        public static IEnumerable<string> ForVariants(this string parameterName, IEnumerable<string> variantNames)
        {
            return ParameterName.ForVariants(parameterName, variantNames);
        }

        /// <summary>
        /// The enum member named (or numbered) by the text; <paramref name="defaultValue"/> when it names none.
        /// </summary>
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct
        {
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out T result) ? result : defaultValue;
        }

        public static T ToEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value.Trim(), true);
        }

        public static T ToEnum<T>(this string value, bool ignoreCase, T defaultValue) where T : struct
        {
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), ignoreCase, out T result) ? result : defaultValue;
        }

        /// <summary>
        /// The member name; with <paramref name="separateWords"/> the words of the name are separated by spaces
        /// ("CustomRow" gives "Custom Row"), for display.
        /// </summary>
        public static string ToEnumString<T>(this T value, bool separateWords = false) where T : struct
        {
            var name = value.ToString();
            if (!separateWords)
                return name;
            var text = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                    text.Append(' ');
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
