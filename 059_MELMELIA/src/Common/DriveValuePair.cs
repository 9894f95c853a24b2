/*
 * Immutable, serializable pair of a written and a read DriveValue, compared by value. Two pairs
 * are equal when both members match, the hash combines both members, and ToString prints each
 * member's description. The parameterless constructor leaves both members Invalid.
 */
using System;

namespace MELMELIA.Common
{
	[Serializable]
	public class DriveValuePair : IEquatable<DriveValuePair>
	{
		public DriveValue WriteValue { get; } = DriveValue.Invalid;
		public DriveValue ReadValue { get; } = DriveValue.Invalid;

		public DriveValuePair()
		{ }
		public DriveValuePair(DriveValue writeValue, DriveValue readValue)
		{
			WriteValue = writeValue;
			ReadValue = readValue;
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as DriveValuePair);
		}
		public bool Equals(DriveValuePair p)
		{
			if (p is null)
			{
				return false;
			}
			if (ReferenceEquals(this, p))
			{
				return true;
			}
			return WriteValue == p.WriteValue && ReadValue == p.ReadValue;
		}

		public override int GetHashCode() => HashCode.Combine(WriteValue, ReadValue);

		public override string ToString() => "Write: " + WriteValue.GetDescription() + ", Read: " + ReadValue.GetDescription();
	}
}
