using System;

namespace MELMELIA.Common
{
	/// <summary>
	/// Describes a connection between a pair of Devices
	/// </summary>
	public class ConnectDevicesDescriptor : IConnectionDescriptor
	{
		/// <summary>
		/// Specifies the first device in the connection.
		/// </summary>
		public DeviceDescriptor FromDevice { get; }

		/// <summary>
		/// Specifies the second device in the connection.
		/// </summary>
		public DeviceDescriptor ToDevice { get; }

		/// <summary>
		/// Additional notes relating to the connection.
		/// </summary>
		public string Note { get; }

		/// <summary>
		/// If true, any warnings related to the connection are disabled.
		/// </summary>
		public Boolean? NoWarn { get; }

		/// <summary>
		/// If false, the connection is disabled.
		/// </summary>
		public Boolean Enabled { get; }

		/// <summary>
		/// Constructor for the ConnectDevicesDescriptor class.
		/// </summary>
		/// <param name="from">The first device in the connection.</param>
		/// <param name="to">The second device in the connection.</param>
		/// <param name="note">An optional note describing the connection.</param>
		/// <param name="noWarn">If true, any warnings related to the connection are disabled.</param>
		/// <param name="enabled">If false, the connection is disabled.</param>
		public ConnectDevicesDescriptor(DeviceDescriptor from, DeviceDescriptor to, string note, bool noWarn, bool enabled)
		{
			// The constructor takes a plain bool for noWarn, so NoWarn is never null here even
			// though the property is nullable.
			FromDevice = from;
			ToDevice = to;
			Note = note;
			NoWarn = noWarn;
			Enabled = enabled;
		}

		public override bool Equals(object obj) => Equals(obj as ConnectDevicesDescriptor);

		public bool Equals(ConnectDevicesDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			// Equality ignores direction, so A-B equals B-A. Note, NoWarn and Enabled take no
			// part, so two connections that differ only in those compare equal.
			return (FromDevice.Equals(other.FromDevice) && ToDevice.Equals(other.ToDevice)) ||
			       (FromDevice.Equals(other.ToDevice) && ToDevice.Equals(other.FromDevice));
		}

		/// <summary>
		/// XOR of the two device hashes gives the same value whichever device is From, which keeps
		/// the hash consistent with the direction-free Equals.
		/// </summary>
		public override int GetHashCode() => HashCode.Combine(FromDevice) ^ HashCode.Combine(ToDevice);
	}
}
