using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melnotro.BOM
{
	/// <summary>
	/// Natural comparer with invariant culture: digit runs, including dots, are parsed as doubles
	/// and compared by value.
	/// </summary>
	public sealed class BomStringComparer : IComparer<string>, IEqualityComparer<string>
	{
		private static readonly Lazy<BomStringComparer> DefaultComparer = new Lazy<BomStringComparer>(() => new BomStringComparer());
		private readonly CultureInfo cultureInfo = CultureInfo.InvariantCulture;

		public BomStringComparer()
		{
		}

		/// <summary>
		/// Returns the string comparer that uses InvariantCulture and compares numbers as numbers. 
		/// </summary>
		public static BomStringComparer Default
		{
			get { return DefaultComparer.Value; }
		}

		/// <summary>
		/// Compares the two strings. 
		/// Strings are compared with culture = InvariantCulture. 
		/// Numbers are compared as numbers (if TryParse succeeds). 
		/// A null string sorts before any other string.
		/// </summary>
		public int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y)) return 0;
			// ReSharper disable once MergedConditionalExpression
			if (x == y) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			int index1 = 0;
			int index2 = 0;
			while (index1 < x.Length && index2 < y.Length)
			{
				int result;

				bool xIsDigit = Char.IsDigit(x[index1]);
				bool yIsDigit = Char.IsDigit(y[index2]);

				// Each section takes at least one character, so the loop always advances.
				int start1 = index1++;
				int start2 = index2++;

				// Dots extend a digit run, so "1.5" forms one numeric section; a run starting with
				// a dot is still text.
				while (index1 < x.Length && x[index1].IsDigitOrDot() == xIsDigit)
					++index1;

				while (index2 < y.Length && y[index2].IsDigitOrDot() == yIsDigit)
					++index2;

				int end1 = index1 - start1;
				int end2 = index2 - start2;

				if (xIsDigit && yIsDigit)
				{
					var xStr = x.Substring(start1, end1);
					var yStr = y.Substring(start2, end2);
					double xDouble, yDouble;
					// If either run fails to parse, for example "1.2.3", the runs fall back to a
					// culture string compare.
					if (Double.TryParse(xStr, NumberStyles.AllowDecimalPoint, cultureInfo, out xDouble) &&
						Double.TryParse(yStr, NumberStyles.AllowDecimalPoint, cultureInfo, out yDouble))
					{
						result = (xDouble > yDouble ? 1 : (xDouble < yDouble ? -1 : 0));
						if (result != 0)
							return result;
						continue;
					}
				}
				result = cultureInfo.CompareInfo.Compare(x, start1, end1, y, start2, end2);
				if (result != 0)
					return result;
			}

			if (index1 < x.Length)
				return 1;
			if (index2 < y.Length)
				return -1;
			return 0;
		}

		public bool Equals(string x, string y)
		{
			return StringComparer.OrdinalIgnoreCase.Equals(x, y);
		}

		public int GetHashCode(string obj)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}
	}
}
