/*
 * Reads OutputFormatAttribute text from enum values, either for a single value or for each flag
 * that is set in a combined value.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Reflection;

namespace MELMELIA.Common
{
    public static class OutputFormatEnumExtensions
    {
        /// <summary>
        /// Return the output string for an enumeration indicated by its attribute.
        /// </summary>
        public static string GetOutputFormat(this Enum enumValue)
        {
            var attr = enumValue.GetAttribute<OutputFormatAttribute>();
            if (attr == null)
            {
                return null;
            }

            return attr.Text;
        }

        /// <summary>
        /// Goes through every declared value of the enum type and yields the text of each one that
        /// HasFlag reports as set, in Enum.GetValues order, skipping values with no attribute; a
        /// zero-valued member always passes HasFlag, so its text is yielded too.
        /// </summary>
        public static IEnumerable<string> GetOutputFormats(this Enum enumValue)
        {
            foreach (var enumFlag in Enum.GetValues(enumValue.GetType()))
            {
                if (!enumValue.HasFlag((Enum)enumFlag))
                {
                    continue;
                }

                string flagText = GetOutputFormat((Enum) enumFlag);
                if (flagText != null)
                {
                    yield return flagText;
                }
            }
        }
    }
}
