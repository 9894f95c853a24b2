/*
 * Identifies a named bus on one device by pairing a DeviceDescriptor with a bus name, and gives
 * the pair value equality and a matching hash so it can serve as a key.
 */
using System;

namespace MELMELIA.Common
{
	public class DeviceBusDescriptor : IEquatable<DeviceBusDescriptor>
	{
		public DeviceDescriptor ParentDevice { get; private set; }
		public String BusName { get; private set; }

		public DeviceBusDescriptor(DeviceDescriptor device, String busName)
		{
			ParentDevice = device;
			BusName = busName;
		}

		public DeviceBusDescriptor(string board, string device, string busName) : this(new DeviceDescriptor(board, device), busName) { }

		public override bool Equals(object obj) => this.Equals(obj as DeviceBusDescriptor);

		public bool Equals(DeviceBusDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			// Both the bus name and the parent device must match; the device check relies on
			// DeviceDescriptor.Equals, so ParentDevice is expected to be set.
			return
				BusName == other.BusName &&
				ParentDevice.Equals(other.ParentDevice);
		}

		/// <summary>
		/// Hashes the same two fields that Equals compares, so equal buses always hash alike.
		/// </summary>
		public override int GetHashCode() => HashCode.Combine(ParentDevice, BusName);

		public override String ToString() => string.Format("{0} {1}", ParentDevice, BusName);
	}
}
