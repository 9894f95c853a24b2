using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
	/// <summary>
	/// Compares two DeviceDescriptors, ordering them numerically.
	/// </summary>
	public class DeviceDescriptorComparer : IComparer<DeviceDescriptor>, IEqualityComparer<DeviceDescriptor>
	{
		/// <summary>
		/// Comparison operator that order device descriptors lexically but maintaining numeric order in specific cases.
		/// </summary>
		/// <param name="x">The first device descriptor.</param>
		/// <param name="y">The second device descriptor.</param>
		/// <returns>Integer indicating order of the two descriptors.</returns>
		public int Compare(DeviceDescriptor x, DeviceDescriptor y)
		{
			int boardsResult;
			// Board names are compared first, so all devices on one board sort together.
			// NumStringComparer keeps the numeric order, e.g. "U2" before "U10", per this class's
			// summary.
			if ((boardsResult = NumStringComparer.Instance.Compare(x.BoardName, y.BoardName)) != 0)
				return boardsResult;

			return NumStringComparer.Instance.Compare(x.Reference, y.Reference);
		}

		/// <summary>
		/// True if two values are the same.
		/// </summary>
		/// <param name="x">First value to compare.</param>
		/// <param name="y">Second value to compare.</param>
		/// <returns>True if the values are equal.</returns>
		public bool Equals(DeviceDescriptor x, DeviceDescriptor y)
		{
			// Unlike DeviceDescriptor.Equals, IsExternal is ignored here, so this comparer can
			// merge descriptors that the type itself considers distinct.
			return (x.BoardName == y.BoardName) && (x.Reference == y.Reference);
		}

		public int GetHashCode(DeviceDescriptor obj) =>
			HashCode.Combine(obj.BoardName, obj.Reference);

		public static DeviceDescriptorComparer Instance { get; } = new DeviceDescriptorComparer();
	}
}
