/*
 * Event data for a finished run function in two forms: a test function with result, stop mode,
 * time taken, summary and detail, or a non-test function carrying only its output values and stop
 * mode.
 */
using MELMELIA.Common.XJInteger;
using System;
using System.Collections.Generic;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class FunctionFinishedEventArgs : RunFunctionEventArgs
	{
		public readonly bool IsTestFunction;

		public readonly uint Result;
		public readonly ExecutionTerminationMode StopMode;
		public readonly IXJEaseValue[] Outputs;

		public readonly TimeSpan TimeTaken;
		public readonly bool ShowResult;
		public readonly string Summary;
		public readonly List<TestDetailText> Detail;

		public FunctionFinishedEventArgs(RunFunction function,
		                                 uint result,
		                                 ExecutionTerminationMode stopMode,
		                                 TimeSpan timeTaken,
		                                 bool showResult,
		                                 string summary,
		                                 List<TestDetailText> detail) : base(function)
		{
			Result = result;
			StopMode = stopMode;
			TimeTaken = timeTaken;
			ShowResult = showResult;
			// A null summary becomes an empty string, and Outputs is set to an empty array, so
			// readers of a test result find an empty Outputs rather than null.
			Summary = summary ?? "";
			Detail = detail;
			IsTestFunction = true;
			Outputs = Array.Empty<IXJEaseValue>();
		}

		/// <summary>
		/// In this form Result, TimeTaken, ShowResult, Summary and Detail keep their default
		/// values, so Summary is null here.
		/// </summary>
		public FunctionFinishedEventArgs(RunFunction function,
		                                 IXJEaseValue[] outputs,
		                                 ExecutionTerminationMode stopMode) : base(function)
		{
			Outputs = outputs;
			IsTestFunction = false;
			StopMode = stopMode;
		}
	}
}
