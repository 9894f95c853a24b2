/*
 * Base exception for BSDL library failures. Parse and warning exceptions derive from it, so
 * catching it catches those as well.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
	[Serializable]
	public class BsdlLibraryException : Exception
	{
		public BsdlLibraryException() { }

		public BsdlLibraryException(string message)
			: base(message) { }

		public BsdlLibraryException(string message, Exception innerException)
			: base(message, innerException) { }

		protected BsdlLibraryException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
