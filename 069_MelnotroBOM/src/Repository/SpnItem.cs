/*
 * Key for a supplier part: a mutable struct pairing a supplier name with a supplier part number.
 * Equality and hashing both ignore case under the invariant culture, so it works as a dictionary
 * or set key.
 */
using System;

namespace Melnotro.BOM.Repository
{
    public struct SpnItem : IEquatable<SpnItem>
    {
        public string SupplierName;
        public string SupplierPartNumber;

        public SpnItem(string supplierName, string supplierPartNumber)
        {
            SupplierName = supplierName;
            SupplierPartNumber = supplierPartNumber;
        }

        public static bool operator ==(SpnItem left, SpnItem right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SpnItem left, SpnItem right)
        {
            return !left.Equals(right);
        }

        public bool Equals(SpnItem other)
        {
            // Both fields must match ignoring case. Two null fields compare equal, and a null
            // never equals a non-null string, not even an empty one.
            return string.Equals(SupplierName, other.SupplierName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(SupplierPartNumber, other.SupplierPartNumber, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is SpnItem && Equals((SpnItem) obj);
        }

        public override int GetHashCode()
        {
            // The hash uses the same case-insensitive comparer as Equals, with 0 for a null field,
            // so equal keys always hash alike. Unchecked arithmetic lets the product wrap on
            // overflow.
            unchecked
            {
                return ((SupplierName != null
                             ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(SupplierName)
                             : 0) * 397) ^
                       (SupplierPartNumber != null
                            ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(SupplierPartNumber)
                            : 0);
            }
        }
    }
}
