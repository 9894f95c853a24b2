/*
 * Event data naming a run function that was skipped and the reason given for skipping it.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class FunctionSkippedEventArgs : RunFunctionEventArgs
	{
		public string Reason { get; }

		public FunctionSkippedEventArgs(RunFunction function, string reason) : base(function)
		{
			Reason = reason;
		}
	}
}
