using System;

namespace MELMELIA.Common
{
	/// <summary>
	/// Describes a connection between a pair of Pins
	/// </summary>
	public class ConnectPinsDescriptor : IConnectionDescriptor
	{
		/// <summary>
		/// Specifies the first pin in the connection.
		/// </summary>
		public PinDescriptor FromPin { get; }

		/// <summary>
		/// Specifies the second pin in the connection.
		/// </summary>
		public PinDescriptor ToPin { get; }

		/// <summary>
		/// Additional notes relating to the connection.
		/// </summary>
		public string Note { get; }

		/// <summary>
		/// Pin connections do not have the noWarn parameter.
		/// </summary>
		public Boolean? NoWarn => null;

		/// <summary>
		/// If false, the connection is disabled.
		/// </summary>
		public Boolean Enabled { get; }

		/// <summary>
		/// Constructor for the ConnectPinsDescriptor class.
		/// </summary>
		/// <param name="from">The first pin in the connection.</param>
		/// <param name="to">The second pin in the connection.</param>
		/// <param name="note">An optional note describing the connection.</param>
		/// <param name="enabled">If false, the connection is disabled.</param>
		public ConnectPinsDescriptor(PinDescriptor from, PinDescriptor to, string note = "", bool enabled = true)
		{
			// Note defaults to an empty string and Enabled to true when they are left out.
			FromPin = from;
			ToPin = to;
			Note = note;
			Enabled = enabled;
		}

		#region Equality checks

		public override bool Equals(object obj) => Equals(obj as ConnectPinsDescriptor);

		public bool Equals(ConnectPinsDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			// Equality ignores direction, so either pin may be From; Note and Enabled are not
			// compared.
			return (FromPin.Equals(other.ToPin) && ToPin.Equals(other.FromPin)) ||
			       (FromPin.Equals(other.FromPin) && ToPin.Equals(other.ToPin));
		}

		/// <summary>
		/// XOR of the two pin hashes is symmetric, matching the direction-free Equals so swapped
		/// pairs land in the same bucket.
		/// </summary>
		public override int GetHashCode() => HashCode.Combine(FromPin) ^ HashCode.Combine(ToPin);

		#endregion
	}
}
