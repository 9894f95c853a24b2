using System;

namespace MELMELIA.Bsdl.Parser
{
	/// <summary>
	/// Specification of a scan port: the referenced port and its pin type.
	/// </summary>
	internal class ScanPortSpec
	{

		/// <summary>
		/// Reference to the actual port
		/// </summary>
		public PortRef Port { get; }
		/// <summary>
		/// Type of this pin connection (test clock, scan in etc.)
		/// </summary>
		public NetClasses.NCPinType Type { get; }

		public ScanPortSpec (PortRef port, NetClasses.NCPinType type)
		{
			Port = port;
			Type = type;
		}
	}

	/// <summary>
	/// A scan port can be subscriptable, that is, it can contain an
	/// index. The base id is still useful because in many cases it
	/// doesn't actually matter which bit of a port we are dealing with.
	/// Moreover, in case we only have a base port name (without
	/// subscript) then we can assume that subscript = 0 in some cases.
	/// </summary>
	internal class SubscriptedPortId : PortId, IEquatable<SubscriptedPortId>
	{
		/// <summary>
		/// The actual subscript within the port group. Definition with "to" or
		/// "downto" is not important, it is just withing the port.
		/// </summary>
		public int Subscript { get; set; }

		/// <summary>
		/// Create an object for port of the given name and having the given subscript.
		/// </summary>
		/// <param name="name">Base namer of the port</param>
		/// <param name="subscript">Subscript within the boundary register</param>
		public SubscriptedPortId (string name, int subscript) : base (name) => Subscript = subscript;

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="other">Object to copy data from</param>
		public SubscriptedPortId (SubscriptedPortId other) : this (other.Name, other.Subscript) { }

		/// <summary>
		/// For debugging purposes.
		/// </summary>
		/// <returns>A string representation of the object</returns>
		public override string ToString () => string.Format ("{0}({1})", Name, Subscript);

		/// <summary>
		/// Check for equality given another <code>PortId</code> object.
		/// </summary>
		/// <param name="other">Other port</param>
		/// <returns>True for equal</returns>
		public override bool Equals (PortId other) => Equals (other as SubscriptedPortId);


		/// <summary>
		/// Check whether two objects are equal considering
		/// subscripts as well.
		/// </summary>
		/// <param name="other">Other object to compare to</param>
		/// <returns>true if equal</returns>
		public bool Equals (SubscriptedPortId other)
		{
			// A null, or a PortId that is not a SubscriptedPortId (the PortId overload casts with
			// "as"), is never equal, so a plain base-name port never matches an indexed one even
			// at subscript 0.
			if (other == null)
				return false;

			// Both the subscript and the base name must match; "TDI(0)" and "TDI(1)" are distinct
			// ports.
			return (
				Subscript == other.Subscript &&
				base.Equals ((PortId)other)
			);
		}

		/// <summary>
		/// Routes object equality through the same typed check, so hashed collections agree with
		/// Equals(PortId).
		/// </summary>
		public override bool Equals (object obj) => Equals (obj as SubscriptedPortId);

		/// <summary>
		/// Mixes the subscript into the base hash so equal objects hash alike while bits of one
		/// port spread across buckets. Subscript is settable, so changing it on a key already
		/// stored in a hashed collection loses that entry.
		/// </summary>
		public override int GetHashCode () => HashCode.Combine (base.GetHashCode (), Subscript);
	}

	/// <summary>
	/// A special scan port specification for a test clock.
	/// </summary>
	internal class TckPortSpec : ScanPortSpec
	{
		/// <summary>
		/// Expected test clock frequency
		/// </summary>
		public double Frequency { get; }

		/// <summary>
		/// The pin type is fixed to the test clock role; callers supply only the port and
		/// frequency.
		/// </summary>
		public TckPortSpec (PortRef port, double frequency) : base (port, MELMELIA.NetClasses.NCPinType.jtagTck)
		{
			Frequency = frequency;
		}
	}


}
