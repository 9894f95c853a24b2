/*
 * Helpers for enum types, built on Enum.GetValues and reflection: listing, filtering and parsing
 * members, splitting a [Flags] value into its members, building control items, and reading
 * attributes put on single members. GetValues feeds the listing methods, and both GetAttribute
 * overloads end in the Enum one, which HasAttribute also uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.Reflection
{
	public static class EnumExtensions
	{
		public static IEnumerable<T> GetValues<T>() where T : struct
		{
			return Enum.GetValues(typeof(T)).Cast<T>();
		}

		public static IEnumerable<T> GetValuesExcept<T>(
			params T[] excludedValues) where T : struct
		{
			foreach (T value in GetValues<T>())
			{
				if (!excludedValues.Contains(value))
				{
					yield return value;
				}
			}
		}

		public static T Parse<T>(string value) where T : struct
		{
			return Parse<T>(value, false);
		}

		public static T Parse<T>(string value, bool ignoreCase) where T : struct
		{
			if (!typeof(T).IsEnum) throw new ArgumentException("Type is not an enum type");

			if (Enum.TryParse<T>(value, ignoreCase, out var result))
				return result;

			throw new ArgumentException(string.Format("{0} is not a member of {1}", value, typeof(T).ToString()));
		}

		public static IEnumerable<T> GetFlags<T>(this T value)
			where T : struct
		{
			if (!typeof(T).IsEnum) throw new ArgumentException("Type is not an enum type");
			if (typeof(T).GetAttribute<FlagsAttribute>(true) == null) throw new ArgumentException("Enum type does not have FlagsAttribute");

			// The checks above run as soon as GetFlags is called, not when the result is first
			// enumerated, because only the local function is an iterator.
			return GetSetFlags();

			IEnumerable<T> GetSetFlags()
			{
				ulong bits = Convert.ToUInt64(value);

				// A zero value yields nothing, even if the enum defines a member for zero.
				if (bits == 0)
					yield break;

				foreach (T test in GetValues<T>())
				{
					ulong testBits = Convert.ToUInt64(test);

					// Zero members are skipped, and a member is kept only if all of its bits are
					// set in the value; with Read=1, Write=2 and ReadWrite=3, a value of 3 yields
					// all three.
					if (testBits == 0 || (testBits & bits) != testBits)
						continue;

					yield return test;
				}
			}
		}

		public static IEnumerable<TypedControlItem<T>> CreateTypedControlItems<T>(Func<T, string> getDisplayName) where T : struct
		{
			foreach (T value in GetValues<T>())
			{
				yield return new TypedControlItem<T>(getDisplayName(value), value);
			}
		}

		public static bool HasAttribute<T>(this Enum enumValue)
			where T : Attribute
		{
			return enumValue.GetAttribute<T>() != null;
		}

		/// <summary>
		///  gets attribute for enum (recommended). Example:
		///  <code>
		///    Colors c = Colors.Red;
		///    Color myColor = c.GetAttribute&lt;Color&gt;();
		///  </code>
		/// </summary>
		public static T GetAttribute<T>(this Enum enumValue) where T : Attribute
		{
			MELMELIA.Common.Guard.AgainstNull(enumValue, nameof(enumValue));

			Type type = enumValue.GetType();
			// The member is looked up by the value's name, so a combined flags value or an
			// undefined number finds no member and the method returns null.
			var memInfo = type.GetMember(enumValue.ToString());

			if (memInfo != null && memInfo.Length > 0)
			{
				var attribute = memInfo[0].GetAttribute<T>(true);
				if (attribute != null)
					return attribute;
			}

			return default(T);
		}

		/// <summary>
		/// gets attribute for enum. Example:
		///  <code>
		///   Color myColour = typeof(Colors).GetAttribute&lt;Color&gt;(c);
		///  </code>
		/// </summary>
		public static T GetAttribute<T>(this object enumValue) where T : Attribute
		{
			MELMELIA.Common.Guard.AgainstNull(enumValue, nameof(enumValue));

			Type type = enumValue.GetType();
			if (!type.IsEnum)
				throw new ArgumentException($"Type {type} is not an enum");

			// The cast makes this call pick the Enum overload above.
			return GetAttribute<T>((Enum)enumValue);
		}
	}
}
