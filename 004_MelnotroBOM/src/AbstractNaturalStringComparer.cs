using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melnotro.BOM
{
	/// <summary>
	/// Base for natural sorting; a subclass decides how to split a string into text and number
	/// sections, and this class compares section by section.
	/// </summary>
	public abstract class AbstractNaturalStringComparer : IComparer<string>, IEqualityComparer<string>
	{
		protected static readonly char[] NumberSeparators = {',', '.'};

		private readonly CultureInfo cultureInfo;

		protected AbstractNaturalStringComparer(CultureInfo cultureInfo)
		{
			this.cultureInfo = cultureInfo;
		}


		public int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y)) return 0;
			// ReSharper disable once MergedConditionalExpression
			if (x == y) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			// let the implementing class change the string
			PreProcessString(ref x);
			PreProcessString(ref y);

			int index1 = 0;
			int index2 = 0;
			while (index1 < x.Length && index2 < y.Length)
			{
				Section section1 = GetNextSection(ref x, ref index1);
				Section section2 = GetNextSection(ref y, ref index2);

				if (section1.IsNumber && section2.IsNumber)
				{
					// just select the number parts of the input string
					string substring1 = x.Substring(section1.Index, section1.Length);
					string substring2 = y.Substring(section2.Index, section2.Length);

					int length;
					int result;
					// Fractional numbers are compared as integers after removing the separator and
					// right-padding the shorter fraction, so "1.5" against "1.25" becomes "150"
					// against "125".
					if (section1.IsFractionalNumber || section2.IsFractionalNumber)
					{
						int precision1 = 0;
						int precision2 = 0;
						if (section1.FractionalSeparatorIndex.HasValue)
						{
							precision1 = section1.Length - section1.FractionalSeparatorIndex.Value - 1;

							// remove the fractional separator from the number part
							substring1 = substring1.Remove(section1.FractionalSeparatorIndex.Value, 1);
						}
						if (section2.FractionalSeparatorIndex.HasValue)
						{
							precision2 = section2.Length - section2.FractionalSeparatorIndex.Value - 1;
							substring2 = substring2.Remove(section2.FractionalSeparatorIndex.Value, 1);
						}

						int precisionDifference = Math.Abs(precision1 - precision2);

						// align precision by adding zeros to the right of the substring
						// with the smaller precision 
						if (precision1 > precision2)
							substring2 = substring2.PadRight(substring2.Length + precisionDifference, '0');
						else
							substring1 = substring1.PadRight(substring1.Length + precisionDifference, '0');
					}

					// Left-padding to equal length makes the culture string compare order digits
					// by value, so "9" against "10" becomes "09" against "10".
					length = Math.Max(section1.Length, section2.Length);
					// add zeros to the left the string to create two strings with the same length
					substring1 = substring1.PadLeft(length, '0');
					substring2 = substring2.PadLeft(length, '0');

					result = cultureInfo.CompareInfo.Compare(substring1, substring2);

					if (result != 0)
						return result;
				}
				else
				{
					// compare substrings
					int result = cultureInfo.CompareInfo.Compare(
						x, section1.Index, section1.Length,
						y, section2.Index, section2.Length);

					if (result != 0)
						return result;
				}
			}

			// if the string is not complete, the shorter one will come first.
			if (index1 < x.Length)
				return 1;

			if (index2 < y.Length)
				return -1;

			return 0;
		}

		/// <summary>
		/// Equality and hashing ignore case ordinally and do not follow the natural ordering, so
		/// Compare can return non-zero for strings Equals treats as equal.
		/// </summary>
		public bool Equals(string x, string y)
		{
			return StringComparer.OrdinalIgnoreCase.Equals(x, y);
		}


		public int GetHashCode(string obj)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}

		protected sealed class Section
		{
			public int Index { get; set; }
			public int Length { get; set; }
			public bool IsNumber { get; set; }
			public bool IsFractionalNumber { get; set; }
			public int? FractionalSeparatorIndex { get; set; }
		}

		protected abstract Section GetNextSection(ref string str, ref int index);

		protected virtual void PreProcessString(ref string str)
		{
			// default does nothing
		}
	}
}
