/*
 * Base event data that identifies the run function an event concerns.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class RunFunctionEventArgs : EventArgs
	{
		public RunFunction Function { get; }

		public RunFunctionEventArgs(RunFunction function)
		{
			Function = function;
		}
	}
}
