/*
 * Orders part choices with nulls first, then by SupplierPosition, then by SupplierPartNo using
 * ordinal comparison.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Catalog
{
	public class BomPartChoiceComparer : IComparer<IBomPartChoice>
	{
		private readonly Comparison<IBomPartChoice> comparison;

		/// <summary>
		/// Protected, so instances come from Default or from subclasses that pass their own
		/// comparison.
		/// </summary>
		protected BomPartChoiceComparer(Comparison<IBomPartChoice> comparison)
		{
			this.comparison = comparison;
		}

		public static IComparer<IBomPartChoice> Default
		{
			get { return defaultComparer.Value; }
		}

		private static readonly Lazy<IComparer<IBomPartChoice>> defaultComparer = new Lazy<IComparer<IBomPartChoice>>
		(
			() => new BomPartChoiceComparer(DefaultComparison)
		);

		public int Compare(IBomPartChoice x, IBomPartChoice y)
		{
			if (ReferenceEquals(x, y))
				return 0;

			if (x == null)
				return -1;

			if (y == null)
				return 1;

			return comparison(x, y);
		}

		private static int DefaultComparison(IBomPartChoice x, IBomPartChoice y)
		{
			// Positions 2 and 5 give -3, so x sorts first. Equal positions fall back to the part
			// number.
			var result = x.SupplierPosition - y.SupplierPosition;
			if (result == 0)
				result = StringComparer.Ordinal.Compare(x.SupplierPartNo, y.SupplierPartNo);
			return result;
		}
	}
}
