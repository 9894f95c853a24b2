/*
 * Refers to a port by its ID and a settable line number. Equality and hashing use only the ID, so
 * LineNo never affects them.
 */
using System;

namespace MELMELIA.Bsdl.Parser
{
	internal class PortRef : IEquatable<PortRef>
	{
		public PortId Id     { get; }
		public int    LineNo { get; set; }

		public PortRef(string name) { Id = new PortId(name); }

		/// <summary>
		/// A subscript creates a SubscriptedPortId, which a plain PortId with the same name does
		/// not equal, because of its type check.
		/// </summary>
		public PortRef(string name, int subscript) { Id = new SubscriptedPortId(name, subscript); }

		public override string ToString() { return Id.ToString(); }

		public bool Equals(PortRef other)
		{
			if (other == null)
				return false;

			return Id.Equals(other.Id);
		}

		public override bool Equals(object obj) => Equals(obj as PortRef);

		public override int GetHashCode() => Id.GetHashCode();
	}
}
