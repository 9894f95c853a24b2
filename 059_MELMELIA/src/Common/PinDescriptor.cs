/*
 * Identifies a pin as a pin key on a DeviceDescriptor and provides equality, hashing and text
 * forms. Key, the ToString overloads and the format letters all build strings of the form
 * Board.Device.Pin, dropping parts as requested. Parse accepts one to three dot-separated parts
 * and builds the same shape back. Accept routes the descriptor to the pin branch of a type switch.
 */
using System;
using System.Linq;
using MELMELIA.Collections;
using ProtoBuf;

namespace MELMELIA.Common
{
	/// <summary>
	/// Uniquely identifies a Pin.
	/// </summary>
	[ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
	public class PinDescriptor : IHasKey, IDescriptor, IDescriptorAccepter, IFormattable, IEquatable<PinDescriptor>
	{
		#region Public members

		[ProtoMember(1)]
		public string PinKey { get; private set; }

		[ProtoMember(2)]
		public DeviceDescriptor Device { get; private set; }

		/// <summary>
		/// Reads through Device, so a pin with no device has no board name.
		/// </summary>
		public string BoardName => Device.BoardName;
		/// <summary>
		/// These display flags have no ProtoMember, so they are not serialized; the constructor
		/// sets both to false.
		/// </summary>
		public Boolean DisplayBoardName { get; set; }
		public Boolean DisplayDeviceName { get; set; }

		/// <summary>
		/// Unique key suitable for using in dictionaries and hashes.
		/// </summary>
		public String Key => ToString(true, true, false);

		/// <summary>
		/// Constructor for the PinDescriptor.
		/// </summary>
		/// <param name="device">Device that the pin is on.</param>
		/// <param name="pinKey">Keyname of the pin.</param>
		public PinDescriptor(DeviceDescriptor device, string pinKey)
		{
			Device = device;
			PinKey = pinKey;
			DisplayBoardName = false;
			DisplayDeviceName = false;
		}

		/// <summary>
		/// Wraps the board and device names in a new DeviceDescriptor; board may be null, as Parse
		/// passes for unqualified pins.
		/// </summary>
		public PinDescriptor(string board, string device, string pinKey) : this(new DeviceDescriptor(board, device), pinKey) { }

		public string ToString(bool includeBoardName) =>
			ToString(includeBoardName, true, false);

		/// <summary>
		/// For board "B1", device "U3" and pin "7", this gives "B1.U3.7", or "U3.7" without the
		/// board. When the device reference is excluded or Device is null, only PinKey is returned.
		/// </summary>
		public string ToString(bool includeBoardName, bool includeDeviceReference, bool includeCoreName = false)
		{
			if (includeDeviceReference && Device != null)
			{
				return Device.ToString(includeBoardName, includeCoreName) + "." + PinKey;
			}

			return PinKey;
		}

		/// <summary>
		/// The board flag takes precedence over the device flag; with neither set, only the pin key
		/// is shown.
		/// </summary>
		public override string ToString()
		{
			if (DisplayBoardName)
				return ToString(true);

			if (DisplayDeviceName)
				return ToString(false);

			return PinKey;
		}

		/// <summary>
		/// Format letters are applied left to right, so later letters override earlier ones and
		/// unknown characters are ignored. Lowercase letters turn a part on and uppercase letters
		/// turn it off; 'D' also clears the board.
		/// </summary>
		public string ToString(string format)
		{
			bool includeBoardName = DisplayBoardName;
			bool includeDeviceReference = DisplayDeviceName;
			bool includeCoreName = false;

			if (format != null)
			{
				foreach (char c in format)
				{
					switch (c)
					{
						case 'b': includeBoardName = true; break;
						case 'B': includeBoardName = false; break;
						case 'c': includeCoreName = true; break;
						case 'C': includeCoreName = false; break;
						case 'd': includeDeviceReference = true; break;
						case 'D': includeDeviceReference = false; includeBoardName = false; break;
					}
				}
			}

			// A board or core name is meaningless without the device, so either one forces the
			// device reference back on. For example, "Db" ends with board on, which yields
			// "B1.U3.7".
			if (includeBoardName || includeCoreName)
				includeDeviceReference = true;

			return ToString(includeBoardName, includeDeviceReference, includeCoreName);
		}

		/// <summary>
		/// The format provider is ignored; only the letter codes matter.
		/// </summary>
		string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString(format);

		public override bool Equals(object obj) => Equals(obj as PinDescriptor);

		public Boolean Equals(PinDescriptor other)
		{
			if (other == null)
			{
				return false;
			}

			// The pin keys are compared first; Object.Equals then treats two null devices as equal
			// and otherwise defers to DeviceDescriptor.Equals.
			if (PinKey != other.PinKey)
			{
				return false;
			}

			return Object.Equals(Device, other.Device);
		}

		/// <summary>
		/// Equal pins share the same pin key, board and reference, so they produce the same Key and
		/// therefore the same hash.
		/// </summary>
		public override int GetHashCode() => Key.GetHashCode();

		#endregion

		/// <summary>
		/// Takes a single text expression and returns a pin descriptor for it.
		/// </summary>
		/// <param name="expression">The text expression.</param>
		/// <returns>PinDescriptor for the specified text expression.</returns>

		public static PinDescriptor Parse(String expression)
		{
			if (expression == null)
			{
				throw new ArgumentNullException("expression");
			}

			// "B1.U3.7" splits into three sections and "U3.7" into two. Leading, trailing or
			// doubled dots produce empty sections, which are rejected.
			string[] sections = expression.Split('.');

			if (sections.Length > 3 ||
				sections.Length == 0 ||
				sections.Any(x => x.Length == 0))
			{
				throw new ArgumentException("Invalid pin reference: \"" + expression + "\"");
			}

			switch (sections.Length)
			{
				case 2:
					{
						// Device.Pin
						return new PinDescriptor(null, sections[0], sections[1]);
					}

				case 3:
					{
						// Board.Device.Pin
						return new PinDescriptor(sections[0], sections[1], sections[2]);
					}

				// A single section is the whole expression, which becomes a pin key on a device
				// with a null board and a null reference.
				case 1:
				default:
					{
						return new PinDescriptor(null, null, expression);
					}
			}
		}

		/// <summary>
		/// Both Accept forms call only pinAction, which is how DescriptorExtensions.Switch reaches
		/// the pin branch.
		/// </summary>
		void IDescriptorAccepter.Accept(
			Action<DeviceDescriptor> deviceAction,
			Action<NetDescriptor> netAction,
			Action<PinDescriptor> pinAction,
			Action<BoardDescriptor> boardAction) => pinAction(this);

		T IDescriptorAccepter.Accept<T>(
			Func<DeviceDescriptor, T> deviceAction,
			Func<NetDescriptor, T> netAction,
			Func<PinDescriptor, T> pinAction,
			Func<BoardDescriptor, T> boardAction) => pinAction(this);
	}
}
