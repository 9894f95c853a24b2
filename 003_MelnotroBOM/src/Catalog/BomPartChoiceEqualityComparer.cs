/*
 * Provides equality comparers for part choices. Default needs matching supplier data, if both
 * choices have it, and always needs matching manufacturer data. Supplier compares only supplier
 * name and supplier part number. Text is compared ignoring case, using the normalized part-number
 * fields.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Catalog
{
	public static class BomPartChoiceEqualityComparer
	{
		public static IEqualityComparer<IBomPartChoice> Default
		{
			get { return defaultComparer.Value; }
		}

		public static IEqualityComparer<IBomPartChoice> Supplier
		{
			get { return supplierDataComparer.Value; }
		}

		private static readonly Lazy<IEqualityComparer<IBomPartChoice>> defaultComparer = new Lazy<IEqualityComparer<IBomPartChoice>>
		(
			()  =>  new DefaultEqualityComparer()
		);

		private class DefaultEqualityComparer : IEqualityComparer<IBomPartChoice>
		{
			public bool Equals(IBomPartChoice x, IBomPartChoice y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;

				// A choice with supplier data never equals one without it.
				if (x.HasSupplierData() != y.HasSupplierData())
					return false;

				if (x.HasSupplierData())
				{
					if (!IsSameSupplier(x, y) || !IsSameSupplierPartNo(x, y))
						return false;
				}

				// Two choices without manufacturer data are never equal here unless they are the
				// same reference.
				return x.HasManufacturerData() && y.HasManufacturerData() && IsSameManufacturer(x, y) && IsSameManufacturerPartNo(x, y);
			}


			public int GetHashCode(IBomPartChoice obj)
			{
				var hashCode = 0;

				// The manufacturer name is left out of the hash because IsSameManufacturer also
				// matches names through overlapping ManufacturerNames. Equal choices can have
				// different names, so only the part numbers, upper-cased to follow the
				// case-insensitive Equals, go into the hash.
				if (obj.HasManufacturerData())
					hashCode = obj.ManufacturerPartNoNormalized.ToUpperInvariant().GetHashCode();

				if (obj.HasSupplierData())
					hashCode ^= obj.SupplierPartNoNormalized.ToUpperInvariant().GetHashCode();

				return hashCode;
			}
		}

		private static readonly Lazy<IEqualityComparer<IBomPartChoice>> supplierDataComparer = new Lazy<IEqualityComparer<IBomPartChoice>>
		(
			()  =>  new SupplierDataEqualityComparer()
		);

		private class SupplierDataEqualityComparer : IEqualityComparer<IBomPartChoice>
		{
			public bool Equals(IBomPartChoice x, IBomPartChoice y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;

				if (x.HasSupplierData() != y.HasSupplierData())
					return false;

				// Two choices that both lack supplier data are unequal under this comparer.
				return x.HasSupplierData() && IsSameSupplier(x, y) && IsSameSupplierPartNo(x, y);
			}


			public int GetHashCode(IBomPartChoice obj)
			{
				return !obj.HasSupplierData() ? 0 : obj.SupplierPartNoNormalized.ToUpperInvariant().GetHashCode();
			}
		}


		private static bool IsSameManufacturer(IBomPartChoice x, IBomPartChoice y)
		{
			if (string.Equals(x.ManufacturerNormalized, y.ManufacturerNormalized, StringComparison.OrdinalIgnoreCase))
				return true;

			// Different normalized names still count as the same manufacturer if their
			// ManufacturerNames share any element.
			return x.ManufacturerNames.Overlaps(y.ManufacturerNames);
		}

		private static bool IsSameManufacturerPartNo(IBomPartChoice x, IBomPartChoice y)
		{
			return string.Equals(x.ManufacturerPartNoNormalized, y.ManufacturerPartNoNormalized, StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsSameSupplier(IBomPartChoice x, IBomPartChoice y)
		{
			return string.Equals(x.Supplier, y.Supplier, StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsSameSupplierPartNo(IBomPartChoice x, IBomPartChoice y)
		{
			return string.Equals(x.SupplierPartNoNormalized, y.SupplierPartNoNormalized, StringComparison.OrdinalIgnoreCase);
		}
	}
}
