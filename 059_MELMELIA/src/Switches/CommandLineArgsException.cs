/*
 * Exception for command-line argument errors; the constructors pass message and inner exception to
 * Exception, and the protected one restores it during serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Switches
{
	[Serializable]
	public class CommandLineArgsException : Exception
	{
		public CommandLineArgsException()
		{
		}

		public CommandLineArgsException(string message)
			: base(message)
		{
		}

		public CommandLineArgsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected CommandLineArgsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
