/*
 * Exception for BSDL parsing errors. It derives from BsdlLibraryException, so existing library
 * error handlers also catch it.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
	[Serializable]
	public class BsdlParseException : BsdlLibraryException
	{
		public BsdlParseException() { }

		public BsdlParseException(string message)
			: base(message) { }

		public BsdlParseException(string message, Exception innerException)
			: base(message, innerException) { }

		protected BsdlParseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
