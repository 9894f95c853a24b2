/*
 * Manufacturer link with value equality. Two links are equal when name and part number match
 * ignoring case; Persistent is ignored.
 */
using System;

namespace Melnotro.BOM.Catalog
{
	public class ManufacturerLink : IBomManufacturerLink, IEquatable<IBomManufacturerLink>
	{
		public ManufacturerLink(string manufacturerName, string manufacturerPartNumber, bool persistent)
		{
			ManufacturerName = manufacturerName;
			ManufacturerPartNumber = manufacturerPartNumber;
			Persistent = persistent;
		}

		public string ManufacturerName { get; protected set; }
		public string ManufacturerPartNumber { get; protected set; }
		/// <summary>
		/// Persistent can only be set in the constructor; the name and part number can also be
		/// changed by subclasses.
		/// </summary>
		public bool Persistent { get; }

		public bool Equals(IBomManufacturerLink other)
		{
			return string.Equals(ManufacturerName, other.ManufacturerName, StringComparison.OrdinalIgnoreCase) && string.Equals(ManufacturerPartNumber, other.ManufacturerPartNumber, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			return obj is IBomManufacturerLink && Equals((IBomManufacturerLink)obj);
		}

		public override int GetHashCode()
		{
			// Uses the same case-insensitive hashing as Equals, so "ABC" and "abc" hash the same.
			// The name hash is multiplied by 397 before the XOR.
			return ((ManufacturerName != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(ManufacturerName) : 0) * 397) ^ (ManufacturerPartNumber != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(ManufacturerPartNumber) : 0);
		}
	}
}
