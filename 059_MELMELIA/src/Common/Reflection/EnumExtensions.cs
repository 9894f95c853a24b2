using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Common.Datastructures;

namespace MELMELIA.Common.Reflection
{
    /// <summary>
    /// Enum helpers. The enum checks are done at run time because the struct constraint cannot
    /// restrict T to enums.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the values from an enumeration type
        /// </summary>
        /// <typeparam name="T">The type of enumeration</typeparam>
        /// <returns>A sequence of values from the enum</returns>
        public static IEnumerable<T> GetValues<T>()
            where T : struct
        {
            // Enum.GetValues orders values by their unsigned magnitude, not by declaration order.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
        /// <summary>
        /// Parses a string to an enum value
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="value">The value to parse</param>
        public static T Parse<T>(string value)
            where T : struct
        {
            return Parse<T>(value, false);
        }

        /// <summary>
        /// Parses a string to an enum value
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="value">The value to parse</param>
        /// <param name="ignoreCase">True to ignore case, false for case-sensitive comparison</param>
        public static T Parse<T>(string value, bool ignoreCase)
            where T : struct
        {
            if (!typeof (T).IsEnum)
            {
                throw new ArgumentException("Type is not an enum type");
            }
            T enumValue;
            if (TryParse<T>(value, ignoreCase, out enumValue))
            {
                return enumValue;
            }
            throw new ArgumentException(String.Format("{0} is not a member of {1}", value, typeof(T).ToString()));
        }
        /// <summary>
        /// Parses a string to an enum value
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="value">The value to parse</param>
        /// <param name="ignoreCase">True to ignore case, false for case-sensitive comparison</param>
        /// <param name="enumValue">Parsed value, or <c>default</c>(T) if parsing fails</param>
        public static bool TryParse<T>(string value, bool ignoreCase, out T enumValue)
            where T : struct
        {
            if (!typeof (T).IsEnum)
            {
                throw new ArgumentException("Type is not an enum type");
            }
            // A null value gives false without calling Enum.Parse.
            if (value == null)
            {
                enumValue = default(T);
                return false;
            }
            try
            {
                // Enum.Parse also accepts numeric strings and comma-separated names. "5" succeeds
                // even if no member equals 5, and "A, C" gives A | C.
                enumValue = (T)Enum.Parse(typeof (T), value, ignoreCase);
                return true;
            }
            catch (ArgumentException)
            {
                enumValue = default(T);
                return false;
            }
            catch (OverflowException)
            {
                enumValue = default(T);
                return false;
            }
        }
        /// <summary>
        /// Enumerates all flags set on a value
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="value">The value to enumerate over, e.g. <c>FlaggedEnum.A | FlaggedEnum.C </c></param>
        /// <returns>A sequence of flag values, e.g. <c>FlaggedEnum.A, FlaggedEnum.C</c></returns>
        public static IEnumerable<T> GetFlags<T>(this T value)
            where T : struct
        {
            // This is an iterator, so these checks run on the first MoveNext, not at the call.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Type is not an enum type");
            }
            if (typeof(T).GetAttribute<FlagsAttribute>() == null)
            {
                throw new ArgumentException("Enum type does not have FlagsAttribute");
            }

            // Avoid repeatedly boxing
            ulong flags = Convert.ToUInt64(value);

            // Zero yields nothing, even when the enum declares a member with value 0.
            if (flags == 0ul)
            {
                yield break;
            }

            foreach (var enumValue in EnumExtensions.GetValues<T>())
            {
                var enumFlags = Convert.ToUInt64(enumValue);
                // Zero-valued members are skipped. Composite members are yielded alongside their
                // parts. With A=1, C=4 and AC=5, the value 5 yields A, C and AC. Set bits with no
                // named member are dropped.
                if ((enumFlags != 0ul) && ((enumFlags & flags) == enumFlags))
                {
                    yield return enumValue;
                }
            }
        }

        /// <summary>
        /// Returns a sequence of control data objects from the enumeration type
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="getDisplayName">Function to get the display name for each type, e.g. from a resource provider</param>
        public static IEnumerable<TypedControlItem<T>> CreateTypedControlItems<T>(Func<T, string> getDisplayName)
            where T : struct
        {
            // getDisplayName is called once per value, lazily, as the sequence is enumerated.
            foreach (T value in EnumExtensions.GetValues<T>())
            {
                yield return new TypedControlItem<T>(getDisplayName(value), value);
            }
        }

        /// <summary>
        /// Indicates if the enum value has an attribute
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="enumValue">The enum value</param>
        public static bool HasAttribute<T>(System.Enum enumValue)
            where T : Attribute
        {
            Guard.AgainstNull(enumValue, "enumValue");

            var enumType = enumValue.GetType();
            // ToString gives a number or "A, C" for unnamed or combined values. GetMember then
            // finds nothing, so the result is false. For aliased values, ToString picks one of the
            // names.
            var memInfo = enumType.GetMember(enumValue.ToString());
            return ((memInfo != null) && (memInfo.Length > 0) && memInfo[0].HasAttribute<T>());
        }

        /// <summary>
        /// Gets the specified attribute on the given enum value
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="enumValue">The enum value</param>
        public static T GetAttribute<T>(this System.Enum enumValue)
            where T : Attribute
        {
            Guard.AgainstNull(enumValue, "enumValue");

            var enumType = enumValue.GetType();
            var memInfo = enumType.GetMember(enumValue.ToString());
            if ((memInfo != null) && (memInfo.Length > 0))
            {
                var attribute = memInfo[0].GetAttribute<T>();
                if (attribute != null)
                {
                    return attribute;
                }                
            }
            // Null when either the member or the attribute is missing.
            return null;
        }

        /// <summary>
        /// Gets the specified attribute on the given enum value
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="enumValue">The enum value</param>
        public static T GetAttribute<T>(object enumValue)
            where T : Attribute
        {
            Guard.AgainstNull(enumValue, "enumValue");

            var enumType = enumValue.GetType();
            // Rejects boxed non-enum values before the cast to Enum.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException(string.Format("Type {0} is not an enum", enumType));
            }
            return GetAttribute<T>((Enum)enumValue);
        }
    }
}
