/*
 * Exception for failures to inspect, extract or reconcile an external API binary. It is marked
 * Serializable and keeps the serialization constructor so instances can be serialized.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	[Serializable]
	internal class ExternalApiCompileException : XJEaseException
	{
		public ExternalApiCompileException()
		{
		}

		public ExternalApiCompileException(string message) : base(message)
		{
		}

		public ExternalApiCompileException(string message, Exception inner) : base(message, inner)
		{
		}

		protected ExternalApiCompileException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
