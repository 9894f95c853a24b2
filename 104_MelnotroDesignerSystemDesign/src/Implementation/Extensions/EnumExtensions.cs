/*
 * Produces readable text for enum values, preferring a Description attribute and otherwise
 * splitting the member name into words, and lists every value of an enum type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this System.Enum value)
        {
            // A value with no matching named member, such as a combined or out-of-range number,
            // gives an empty string.
            if (!System.Enum.IsDefined(value.GetType(), value))
            {
                return string.Empty;
            }
            FieldInfo info = value.GetType().GetField(value.ToString());
            var attr = info.GetCustomAttribute<DescriptionAttribute>();
            if (attr != null)
            {
                return attr.Description;
            }
            return TransformEnumStringToDescription(value.ToString());
        }

        private static string TransformEnumStringToDescription(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            var builder = new StringBuilder(name);
            // Starting at the second character, a space goes before an uppercase letter followed
            // by lowercase, and between a lowercase and uppercase pair or a letter and digit pair;
            // the index skips past each inserted space. RangeAbove10 becomes Range Above 10.
            for (int i = 1; i < builder.Length - 1; i++)
            {
                char prev = builder[i];
                char next = builder[i + 1];
                if (char.IsUpper(prev) && char.IsLower(next))
                {
                    builder.Insert(i, " ");
                    i++;
                }
                else if (char.IsLower(prev) && char.IsUpper(next))
                {
                    builder.Insert(i + 1, " ");
                    i += 2;
                }
                else if (char.IsLetter(prev) && char.IsDigit(next))
                {
                    builder.Insert(i + 1, " ");
                    i += 2;
                }
            }
            // These word replacements depend on the spaces added above, so a word at the very
            // start or end of the name is left alone; underscores become spaces last.
            builder.Replace(" Slash ", "/");
            builder.Replace(" With Less Than ", " < ");
            builder.Replace(" With Greater Than ", " > ");
            builder.Replace(" Percent ", "% ");
            builder.Replace(@"_", @" ");
            return builder.ToString();
        }

        public static IEnumerable<T> GetValues<T>()
        {
            return System.Enum.GetValues(typeof(T)).Cast<T>();
        }

    }
}
