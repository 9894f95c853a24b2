/*
 * Key for a manufacturer part: a mutable struct pairing a manufacturer name with a part number. It
 * has value equality that ignores case under the invariant culture, so two entries differing only
 * in letter case are the same key in a dictionary or set.
 */
using System;

namespace Melnotro.BOM.Repository
{
    public struct MpnItem : IEquatable<MpnItem>
    {
        public string ManufacturerName;
        public string ManufacturerPartNumber;

        public MpnItem(string manufacturerName, string manufacturerPartNumber)
        {
            ManufacturerName = manufacturerName;
            ManufacturerPartNumber = manufacturerPartNumber;
        }

        public static bool operator ==(MpnItem left, MpnItem right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MpnItem left, MpnItem right)
        {
            return !left.Equals(right);
        }

        public bool Equals(MpnItem other)
        {
            return string.Equals(ManufacturerName, other.ManufacturerName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(ManufacturerPartNumber, other.ManufacturerPartNumber, StringComparison.InvariantCultureIgnoreCase);
        }
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is MpnItem && Equals((MpnItem) obj);
        }

        public override int GetHashCode()
        {
            // Each field is hashed with the same invariant case-insensitive comparer that Equals
            // uses, so values that compare equal also hash equal. A null field contributes 0, and
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing.
            unchecked
            {
                return ((ManufacturerName != null
                             ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(ManufacturerName)
                             : 0) * 397) ^
                       (ManufacturerPartNumber != null
                            ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(ManufacturerPartNumber)
                            : 0);
            }
        }
    }
}
