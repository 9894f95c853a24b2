/*
 * Defines an InvalidOperationException subtype that takes a message and, optionally, an inner
 * exception.
 */
using System;

namespace Melnotro.Sch.Core
{
	public class SheetsCacheException : InvalidOperationException
	{
		public SheetsCacheException(string message) : base(message)
		{
		}
		public SheetsCacheException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
