/*
 * Abstract base for formattable, equatable items whose subclasses supply formatting, typed
 * equality and hashing; enabled by default.
 */
using System;

namespace MELMELIA.Errors
{
	public abstract class LinkableItemBase: IFormattable, IEquatable<LinkableItemBase>
	{
		public virtual bool Enabled => true;

		public abstract string ToString(string format, IFormatProvider formatProvider);
		/// <summary>
		/// Objects that are not LinkableItemBase arrive as null, so the typed override must handle
		/// null.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as LinkableItemBase);
		public abstract bool Equals(LinkableItemBase other);
		public abstract override int GetHashCode();
	}
}
