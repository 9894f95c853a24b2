using System;
using MELMELIA.Reflection;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Extension methods to provide preamble output for enum values that have a
    /// <see cref="PreambleOutputAttribute"/> attribute assigned.
    /// </summary>
    public static class PreambleOutputEnumExtensions
    {
        /// <summary>
        /// Returns the preamble output text associated with the specified enum value
        /// </summary>
        /// <param name="enumValue">The enum value with the attribute</param>
        /// <typeparam name="T">Effectively an enum type</typeparam>
        /// <returns>The preamble output text</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="enumValue"/> is outside the range of expected values
        /// </exception>
        public static string GetPreambleText<T>(this T enumValue) where T : struct
        {
            // GetAttribute is given T as a struct rather than an enum, so any value type reaches
            // it; when it yields no attribute, the text below is null and the value is reported as
            // unexpected.
            var attribute = enumValue.GetAttribute<PreambleOutputAttribute>();
            var text = attribute?.Text;
            // A null Text on an attribute that is present is treated the same as a missing
            // attribute. An empty string is still returned as valid text.
            if (text == null)
            {
                // The message names the enum type and the value, e.g. "Unexpected value for Mode:
                // 7" for an undefined member of an enum named Mode.
                throw new ArgumentException(
                    $@"Unexpected value for {typeof(T).Name}: {enumValue}"
                );
            }
            return text;
        }
    }
}
