/*
 * Attaches a display string to an enum field and converts between enum values and those strings.
 * ToString falls back to the enum's own name when the field has no attribute. GetValue matches
 * case-insensitively with the invariant culture, and throws when the string is null or empty or
 * when no field matches. GetAll yields only the strings of fields that carry the attribute, in
 * Enum.GetValues order.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Reflection;

namespace MELMELIA.Common
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class EnumStringAttribute : Attribute
	{
		public string Text;

		public EnumStringAttribute(string text)
		{
			Text = text;
		}

		public static string ToString(Enum en)
		{
			EnumStringAttribute attr = en.GetAttribute<EnumStringAttribute>();
			return attr != null ? attr.Text : en.ToString();
		}

		public static T GetValue<T>(String enumString) where T : struct
		{
			Guard.AgainstNullOrEmptyString(enumString, nameof(enumString));
			foreach (T ev in MELMELIA.Reflection.EnumExtensions.GetValues<T>())
			{
				EnumStringAttribute value = ((object)ev).GetAttribute<EnumStringAttribute>();
				if (value != null && value.Text.Equals(enumString, StringComparison.InvariantCultureIgnoreCase))
				{
					return ev;
				}
			}
			throw new ArgumentException("Cannot convert enumString");
		}

		public static IEnumerable<string> GetAll<TEnum>() where TEnum : Enum
		{
			foreach (Enum value in Enum.GetValues(typeof(TEnum)))
			{
				string attribute = value.GetAttribute<EnumStringAttribute>()?.Text;
				if (attribute != null)
				{
					yield return attribute;
				}
			}
		}
	}
}
