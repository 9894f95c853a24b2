using System.Collections.Generic;

namespace MELMELIA.Common
{
	/// <summary>
	/// Compares two PinDescriptors, ordering them numerically.
	/// </summary>
	public class PinDescriptorComparer : IComparer<PinDescriptor>
	{
		/// <summary>
		/// Comparison operator that order pin descriptors lexically but maintaining numeric order in specific cases.
		/// </summary>
		/// <param name="x">The first pin descriptor.</param>
		/// <param name="y">The second pin descriptor.</param>
		/// <returns>Integer indicating order of the two descriptors.</returns>
		public int Compare(PinDescriptor x, PinDescriptor y)
		{
			int boardsResult;
			if ((boardsResult = NumStringComparer.Instance.Compare(x.BoardName, y.BoardName)) != 0)
				return boardsResult;

			int deviceResult;
			// This throws if either pin has a null Device; BoardName on the line above reads
			// Device as well.
			if ((deviceResult = NumStringComparer.Instance.Compare(x.Device.Reference, y.Device.Reference)) != 0)
				return deviceResult;

			// Pin keys use PinComparer rather than NumStringComparer, so pin ordering rules can
			// differ from device ordering.
			return PinComparer.Instance.Compare(x.PinKey, y.PinKey);
		}

		public static PinDescriptorComparer Instance { get; } = new PinDescriptorComparer();
	}
}
