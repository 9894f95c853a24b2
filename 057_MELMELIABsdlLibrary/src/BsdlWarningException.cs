/*
 * Exception for BSDL warning conditions. It derives from BsdlLibraryException, so a general
 * library catch also receives these.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
	[Serializable]
	public class BsdlWarningException : BsdlLibraryException
	{
		public BsdlWarningException() { }

		public BsdlWarningException(string message)
			: base(message) { }

		public BsdlWarningException(string message, Exception innerException)
			: base(message, innerException) { }

		protected BsdlWarningException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
