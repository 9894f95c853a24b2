/*
 * Maps harness scan error kinds onto the coarser CTErrorType categories, folding direct and
 * indirect shorts into a single Short.
 */
using System;

namespace MELMELIA.ConnectionTest
{
	public static class HarnessErrorTypeExtensions
	{
		public static CTErrorType ToCTErrorType(this HarnessErrorType t)
		{
			switch (t)
			{
				case HarnessErrorType.DirectShort:
				case HarnessErrorType.IndirectShort:
					return CTErrorType.Short;
				case HarnessErrorType.Stuck0:
					return CTErrorType.Stuck0;
				case HarnessErrorType.Stuck1:
					return CTErrorType.Stuck1;
				case HarnessErrorType.OpenPin:
					return CTErrorType.Open;
				// NoError and any undeclared value throw ArgumentException, so callers must
				// convert only results that recorded an error.
				default:
					throw new ArgumentException("Unexpected error type conversion");
			}
		}
	}
}
