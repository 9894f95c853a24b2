/*
 * Splits text like "12.5 mm" into a number and a unit, then normalises the unit against a table
 * loaded once from a JSON resource. A unit with a Parent has the value multiplied by its
 * Conversion and is renamed to the parent's Name. Unit text is matched to a Name or to an alias in
 * its "::"-separated Alias list, first case-sensitively, then ignoring case. Example: for "5 x",
 * where unit x has Conversion 2 and a parent named y, the result is 10 with unit "y".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Melnotro.Edp.Search.Common.View.Properties;
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.View.Utils.UnitsConversion
{
	public static class SimpleUnitsConverter
	{
		public static bool Convert(string source, out double result, out string unitString)
		{
			// The split index is one past the last digit, so the number part is everything before
			// it.
			var index = IndexOfUnit(source);

			if (index == -1)
			{
				result = double.NaN;
				unitString = null;
				return false;
			}

			// Uses the invariant culture and fails on text it cannot parse.
			if (!double.TryParse(source.Substring(0, index), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				result = double.NaN;
				unitString = null;
				return false;
			}
			unitString = source.Substring(index).Trim();

			// With no unit text the bare number counts as success and unitString is empty.
			if (unitString.Length == 0)
			{
				return true;
			}

			var unit = TryFindUnit(unitString);
			if (unit != null && unit.Parent != null)
			{
				result *= unit.Conversion;
				unitString = Units[unit.Parent.Value].Name;
			}
			else if (unit != null)
			{
				unitString = unit.Name;
			}
			return true;
		}

		private static int IndexOfUnit(string source)
		{
			source = source.TrimEnd();
			int result;
			// "m2" ends in a digit, so the search starts before it; for "10m2" it finds '0' at
			// index 1, giving number "10" and unit "m2".
			if (source.EndsWith("m2", true, CultureInfo.InvariantCulture))
			{
				result = source.Length > 2 ? source.LastIndexOfAny(NumericDigits, source.Length - 3) : -1;
			}
			else
			{
				// For "12.5 mm" the last digit is '5' at index 3, so the split is at 4: number
				// "12.5", unit "mm" after trimming.
				result = source.LastIndexOfAny(NumericDigits);
			}

			// Text with no digit at all cannot be split and fails.
			return result == -1 ? -1 : result + 1;
		}

		private static Unit TryFindUnit(string unitString)
		{
			return TryFindUnit(unitString, false) ?? TryFindUnit(unitString, true);
		}

		private static Unit TryFindUnit(string unitString, bool caseInsensitive)
		{
			var comparer = caseInsensitive ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture;

			foreach (var unit in Units.Values)
			{
				string[] aliases = unit.Alias?.Split(new[] {"::"}, StringSplitOptions.RemoveEmptyEntries);

				if (comparer.Equals(unitString, unit.Name))
				{
					return unit;
				}

				if (aliases != null && aliases.Any(alias => comparer.Equals(unitString, alias)))
				{
					return unit;
				}
			}
			return null;
		}

		private static readonly char[] NumericDigits = "0123456789".ToCharArray();
		private static readonly string ByteOrderMarkUtf8 = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());

		/// <summary>
		/// Lazy&lt;T&gt; with only a factory loads the table once, on first use, even when several
		/// threads ask at the same time.
		/// </summary>
		private static readonly Lazy<IDictionary<int, Unit>> units = new Lazy<IDictionary<int, Unit>>(LoadUnits);

		private static IDictionary<int, Unit> Units => units.Value;

		private static string ConvertToJsonString(byte[] json)
		{
			var result = Encoding.UTF8.GetString(json);
			// Encoding.UTF8.GetString keeps a leading byte-order mark as a character, so it is
			// stripped before the JSON is parsed.
			if (result.StartsWith(ByteOrderMarkUtf8))
			{
				result = result.Remove(0, ByteOrderMarkUtf8.Length);
			}

			return result;
		}

		private static IDictionary<int, Unit> LoadUnits()
		{
			var collection = JsonConvert.DeserializeObject<List<Unit>>(ConvertToJsonString(Resources.Units), new JsonSerializerSettings
			{
				Formatting = Formatting.None,
			});

			// Duplicate Ids throw while the table loads, and every Parent must be an existing Id
			// or the lookup in Convert throws.
			return collection.ToDictionary(item => item.Id, item => item);
		}
	}

	/// <summary>
	/// Shape of one entry in the units JSON: Parent is the Id of the unit it converts to,
	/// Conversion the factor applied on the way, Alias a "::"-separated list of other spellings.
	/// </summary>
	internal class Unit
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int? Parent { get; set; }
		public string Alias { get; set; }
		public double Conversion { get; set; }
	}
}
