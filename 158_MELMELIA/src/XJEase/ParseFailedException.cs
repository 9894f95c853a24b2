/*
 * Exception for a failed parse, carrying a message and an optional inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase
{
	[Serializable]
	public class ParseFailedException : Exception
	{
		public ParseFailedException() : this("Parse failed.") { }

		public ParseFailedException(string message) : base(message) { }
		public ParseFailedException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Rebuilds the exception from serialized data, as runtime serialization of a Serializable
		/// exception expects.
		/// </summary>
		protected ParseFailedException(
			SerializationInfo info,
			StreamingContext context) : base(info, context) { }
	}
}
