using System;
using MELMELIA.Collections;
using ProtoBuf;

namespace MELMELIA.Common
{
	/// <summary>
	/// Uniquely describes a Device on a Board.  Both the BoardName and ReferenceDesignator are unique within a Project.
	/// </summary>
	[ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
	[ProtoInclude(100, typeof(JtagDeviceDescriptor))]
	public class DeviceDescriptor : IHasKey, IDescriptor, IDescriptorAccepter, IEquatable<DeviceDescriptor>
	{
		#region Public members

		/// <summary>
		/// Unique key suitable for using in dictionaries and hashes.
		/// This is simply the devices's reference.
		/// </summary>
		public String Key => ToString(true);

		/// <summary>
		/// Constructor for the DeviceDescriptor
		/// </summary>
		/// <param name="boardName">The name of the board the device is on</param>
		/// <param name="reference">The designation for the device: will be unique on the board</param>
		public DeviceDescriptor(string boardName, String reference)
		{
			BoardName = boardName;
			Reference = reference;
			// BoardSpecified is fixed when the object is built. Setting BoardName later does not
			// update it.
			BoardSpecified = !String.IsNullOrEmpty(BoardName);
		}

		public virtual DeviceDescriptor IgnoreCore() => this;

		/// <summary>
		/// The board prefix is left out when BoardName is null or empty, even if it is requested.
		/// includeCoreName is unused at this level. Example: board "B1", reference "U3" gives
		/// "B1.U3".
		/// </summary>
		public virtual string ToString(bool includeBoardName, bool includeCoreName) =>
			!String.IsNullOrEmpty(BoardName) &&
			includeBoardName
				? BoardName + "." + Reference
				: Reference;

		public string ToString(bool includeBoardName) => ToString(includeBoardName, false);

		public override string ToString() => ToString(DisplayBoardName);
		public virtual string ToString(string format) => ToString();

		/// <summary>
		/// Reference designator of the device.
		/// </summary>
		[ProtoMember(1)]
		public readonly string Reference;

		/// <summary>
		/// Optional name of the board the device is on.
		/// </summary>
		[ProtoMember(2)]
		public string BoardName { get; set; }
		[ProtoMember(3)]
		public readonly bool BoardSpecified;
		[ProtoMember(4)]
		public bool IsExternal;
		[ProtoMember(5)]
		public int PinCount { get; set; }

		public override bool Equals(object obj) => Equals(obj as DeviceDescriptor);

		public virtual Boolean Equals(DeviceDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			// IsExternal takes part in equality, but GetHashCode uses only Key (board and
			// reference). Equal objects still hash alike, but external and internal twins collide.
			return (Reference == other.Reference) &&
				BoardName == other.BoardName &&
				IsExternal == other.IsExternal;
		}

		public static Boolean Equals(DeviceDescriptor x, DeviceDescriptor y)
		{
			if (x == null && y == null)
			{
				return true;
			}
			else if (x == null || y == null)
			{
				return false;
			}
			else
			{
				return x.Equals(y);
			}
		}

		/// <summary>
		/// This hash derives from the board-qualified Key, so changing BoardName after the object
		/// is placed in a hashed collection loses it.
		/// </summary>
		public override int GetHashCode() => Key.GetHashCode();

		/// <summary>
		/// Creates a copy of a device descriptor with the same board name and reference.
		/// </summary>
		/// <returns>An independent copy of a device descriptor.</returns>
		public DeviceDescriptor Clone() => new DeviceDescriptor(BoardName, Reference);

		public virtual Boolean IsMcdCore => false;

		/// <summary>
		/// Takes a single text expression and returns a device descriptor for it.
		/// </summary>
		/// <param name="expression">The text expression.</param>
		/// <returns>DeviceDescriptor for the specified text expression.</returns>

		public static DeviceDescriptor Parse(string expression)
		{
			if (expression == null)
			{
				throw new ArgumentNullException("expression");
			}

			int index = expression.IndexOf('.');
			// A leading or trailing dot is rejected, e.g. ".U1" or "B1.". Only the first dot
			// splits, so "B.U.1" gives board "B" and reference "U.1".
			if (index == 0 || index == (expression.Length - 1))
			{
				throw new ArgumentException("Invalid device reference: \"" + expression + "\"", "expression");
			}

			if (index < 0)
			{
				// With no dot there is no board, so BoardSpecified is false.
				return new DeviceDescriptor(null, expression);
			}

			// index > 0
			return new DeviceDescriptor(
				expression.Substring(0, index),
				expression.Substring(index + 1));
		}

		public Boolean DisplayBoardName { get; set; } = true;
		#endregion

		void IDescriptorAccepter.Accept(
			Action<DeviceDescriptor> deviceAction,
			Action<NetDescriptor> netAction,
			Action<PinDescriptor> pinAction,
			Action<BoardDescriptor> boardAction) => deviceAction(this);

		T IDescriptorAccepter.Accept<T>(
			Func<DeviceDescriptor, T> deviceAction,
			Func<NetDescriptor, T> netAction,
			Func<PinDescriptor, T> pinAction,
			Func<BoardDescriptor, T> boardAction) => deviceAction(this);
	}
}
