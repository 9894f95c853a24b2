using System;
using MELMELIA.Collections;
using ProtoBuf;

namespace MELMELIA.Common
{
	/// <summary>
	/// Describes a test net.  This is uniquely identified by its Name.
	/// </summary>
	[ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
	public class NetDescriptor : IHasKey, IDescriptor, IDescriptorAccepter, IEquatable<NetDescriptor>
	{
		/// <summary>
		/// Unique key suitable for using in dictionaries and hashes.
		/// </summary>
		public String Key => ToString(true);

		/// <summary>
		/// Name of the net.
		/// </summary>
		[ProtoMember(1)]
		public string NetName{ get; private set; }
		[ProtoMember(2)]
		public string BoardName { get; private set; }
		/// <summary>
		/// Constructor for the NetDescriptor.
		/// </summary>
		/// <param name="boardName">Board that the net is on.</param>
		/// <param name="netName">Name of the net.</param>
		public NetDescriptor(string boardName, string netName)
		{
			BoardName = boardName;
			// A null net name is rejected, while a null board is allowed.
			NetName = netName ?? throw new ArgumentNullException("netName");
		}

		/// <summary>
		/// Standard ToString() function
		/// </summary>
		/// <returns>A string description of the NetDescriptor</returns>
		public string ToString(bool includeBoardName)
		{
			if (includeBoardName)
			{
				// The dot is always added, so a null board gives ".NET1". Key therefore starts
				// with a dot for nets without a board.
				return BoardName + "." + NetName;
			}

			return NetName;
		}

		public override string ToString() => ToString(DisplayBoardName);

		public override bool Equals(object obj) => Equals(obj as NetDescriptor);

		public Boolean Equals(NetDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			return NetName == other.NetName &&
				BoardName == other.BoardName;
		}

		/// <summary>
		/// The hash comes from Key, which includes the board; changing the board through
		/// deserialisation or reflection after the net is hashed would lose it.
		/// </summary>
		public override int GetHashCode() => Key.GetHashCode();

		/// <summary>
		/// Unlike in DeviceDescriptor, the display flag is serialised, so it survives a protobuf
		/// round trip.
		/// </summary>
		[ProtoMember(3)]
		public Boolean DisplayBoardName { get; set; } =  true;

		void IDescriptorAccepter.Accept(
			Action<DeviceDescriptor> deviceAction,
			Action<NetDescriptor> netAction,
			Action<PinDescriptor> pinAction,
			Action<BoardDescriptor> boardAction) => netAction(this);

		T IDescriptorAccepter.Accept<T>(
			Func<DeviceDescriptor, T> deviceAction,
			Func<NetDescriptor, T> netAction,
			Func<PinDescriptor, T> pinAction,
			Func<BoardDescriptor, T> boardAction) => netAction(this);
	}
}
