/*
 * Event arguments holding a Warning sequence in a readonly field assigned only by the constructor.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Errors;

namespace MELMELIA.AppsCommon
{
	public class WarningsHiddenEventArgs : EventArgs
	{
		public readonly IEnumerable<Warning> Warnings;

		public WarningsHiddenEventArgs(IEnumerable<Warning> warnings)
		{
			Warnings = warnings;
		}
	}
}
