/*
 * Event data for a change to a run test: the group, plus the test and function indices that locate
 * the change.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class RunTestChangedEventArgs : EventArgs
	{
		public readonly int TestIndex;
		public readonly int FunctionIndex;
		public readonly RunGroup RunTest;

		public RunTestChangedEventArgs(int testIndex, int functionIndex, RunGroup runTest)
		{
			TestIndex = testIndex;
			FunctionIndex = functionIndex;
			RunTest = runTest;
		}
	}
}
