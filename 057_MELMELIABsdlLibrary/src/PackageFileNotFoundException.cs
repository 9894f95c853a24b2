/*
 * Defines a serializable BsdlLibraryException subtype with the usual four constructors, so any
 * catch of BsdlLibraryException also catches it.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
	[Serializable]
	public class PackageFileNotFoundException : BsdlLibraryException
	{
		public PackageFileNotFoundException()
		{
		}

		public PackageFileNotFoundException(string message)
			: base(message)
		{
		}

		public PackageFileNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		protected PackageFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
