using System;

using MELMELIA.Reflection;

namespace MELMELIA.Preamble
{
	/// <summary>
	/// Extension methods for Enum types using PreambleOutputAttribute.
	/// </summary>
	public static class PreambleOutputEnumExtensions
	{
		/// <summary>
		/// Get preamble keyword for this enum value.
		/// </summary>
		/// <exception cref="ArgumentException">
		/// enumValue does not have a PreambleOutputAttribute
		/// </exception>
		public static string GetPreambleText<T>(this T enumValue)
			where T : struct
		{
			// Throws rather than returning null when the value has no attribute. This covers an
			// undeclared numeric value cast to the enum, which then appears as a number in the
			// message.
			if (TryGetPreambleText<T>(enumValue, out string preambleText))
			{
				return preambleText;
			}

			throw new ArgumentException($"Unexpected value for {typeof(T).Name}: {enumValue}");
		}

		/// <summary>
		/// Get preamble keyword for an enum value with PreambleOutputEnum if it exists.
		/// </summary>
		/// <returns>False if preamble keyword was not found</returns>
		public static bool TryGetPreambleText<T>(this T enumValue, out string text) where T : struct
		{
			// T is constrained only to struct, not Enum, so the result depends on how GetAttribute
			// treats non-enum types. Text is null whenever no attribute is found.
			var att = enumValue.GetAttribute<PreambleOutputAttribute>();
			
			if (att == null)
			{
				text = null;
				return false;
			}

			text = att.Text;
			return true;
		}
	}
}
