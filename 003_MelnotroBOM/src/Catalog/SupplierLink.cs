/*
 * Immutable supplier link. Two links are equal when supplier name and part number match ignoring
 * case.
 */
using System;

namespace Melnotro.BOM.Catalog
{
	internal sealed class SupplierLink : IBomSupplierLink, IEquatable<IBomSupplierLink>
	{
		public SupplierLink(int index, string supplierName, string supplierPartNumber)
		{
			Index = index;
			SupplierName = supplierName;
			SupplierPartNumber = supplierPartNumber;
		}

		/// <summary>
		/// Index is set only by the constructor and is ignored by Equals and GetHashCode, so links
		/// that differ only in Index compare equal.
		/// </summary>
		public int Index { get; }
		public string SupplierName { get; }
		public string SupplierPartNumber { get; }

		public bool Equals(IBomSupplierLink other)
		{
			return string.Equals(SupplierName, other.SupplierName, StringComparison.OrdinalIgnoreCase) && string.Equals(SupplierPartNumber, other.SupplierPartNumber, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			return obj is IBomSupplierLink && Equals((IBomSupplierLink)obj);
		}

		public override int GetHashCode()
		{
			// Hashes case-insensitively to match Equals, with a null field counting as 0.
			return ((SupplierName != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SupplierName) : 0) * 397) ^ (SupplierPartNumber != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SupplierPartNumber) : 0);
		}
	}
}
