/*
 * An exception type that adds no members of its own, only Exception's standard constructors, so
 * callers can catch it separately.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase.Symbols
{
	[Serializable]
	public class SymbolException : Exception
	{
		public SymbolException() { }
		public SymbolException(string message) : base(message) { }
		public SymbolException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Used by binary serialization, together with the Serializable attribute, to rebuild the
		/// exception.
		/// </summary>
		protected SymbolException(
			SerializationInfo info,
			StreamingContext context) : base(info, context) { }
	}
}
