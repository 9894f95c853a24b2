/*
 * Identifies a port by name. Names are compared and hashed ignoring case, so IDs that are equal
 * also hash alike.
 */
using System;

namespace MELMELIA.Bsdl.Parser
{
	internal class PortId : IEquatable<PortId>
	{
		public string Name { get; }

		public PortId(string name) { Name = name; }

		public override string ToString() { return Name; }

		public virtual bool Equals(PortId other)
		{
			// The exact type check stops a plain PortId from equalling a subclass instance with
			// the same name.
			if (other == null || GetType() != other.GetType())
				return false;

			return String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj) => Equals(obj as PortId);

		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
	}
}
