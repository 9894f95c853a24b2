using System;
using MELMELIA.Reflection;

namespace MELMELIA.Common
{
    /// <summary>
    /// Attribute type to indicate string used to output an item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class OutputFormatAttribute : Attribute
    {
        // Output format: this is the string used to output an item.
        public string Text;

        // Constructor.
        public OutputFormatAttribute (string text)
        {
            Text = text;
        }

        /// <summary>
        /// Return the output format string for a particular enumeration type.
        /// </summary>
        /// <param name="en">Enumerated type.</param>
        /// <returns>Output format string.</returns>
        public static string ToString (Enum en)
        {
            // Falls back to the enum name when the field has no OutputFormat attribute.
            return en.GetOutputFormat() ?? en.ToString();
        }

        /// <summary>
        /// Parse a string to find the enumeration type with a matching output format string.
        /// </summary>
        /// <param name="outputAttribute">Output format string to match.</param>
        /// <returns>Enumeration type with matching output format. Throws if no matching type found.</returns>
        public static T GetValue<T>(string outputAttribute)
            where T : struct
        {
            Guard.AgainstNullOrEmptyString(outputAttribute, "outputAttribute");

            foreach (T item in EnumExtensions.GetValues<T>())
            {
                OutputFormatAttribute attr = item.GetAttribute<OutputFormatAttribute>();
                // Text matching is case-sensitive and ordinal. The first matching field wins if
                // texts are duplicated. Text is a public field, so a null Text throws here.
                if (attr != null && attr.Text.Equals(outputAttribute))
                {
                    return item;
                }
            }

            throw new ArgumentException("Cannot convert outputAttribute");
        }

        /// <summary>
        /// Parse a string to find the enumeration type with a matching output format string.
        /// </summary>
        /// <param name="outputAttribute">Output format string to match.</param>
        /// <param name="value">Enumeration type with matching output format.</param>
        /// <returns>True if a matching type was found.</returns>
        public static bool TryGetValue<T>(string outputAttribute, out T value)
            where T : struct
        {
            // Unlike GetValue, there is no guard, so a null or empty input just fails to match
            // unless an attribute holds that text.
            foreach (T item in EnumExtensions.GetValues<T>())
            {
                OutputFormatAttribute attr = item.GetAttribute<OutputFormatAttribute>();
                if (attr != null && attr.Text.Equals(outputAttribute))
                {
                    value = item;
                    return true;
                }
            }

            value = default;
            return false;
        }
    }
}
