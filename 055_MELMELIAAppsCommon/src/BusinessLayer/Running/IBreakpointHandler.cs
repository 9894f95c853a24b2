/*
 * Declares how a caller follows a runtime's pauses at breakpoints, resumes and aborts, and reads
 * the current pause point and whether execution has ever paused. Execution continues through
 * ResumeExecution with a ProcessBreakpointResult.
 */
using System;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public interface IBreakpointHandler
	{
		event EventHandler<BreakpointEventArgs> ExecutionPaused;

		event EventHandler ExecutionResuming;

		event EventHandler ExecutionAborting;

		event EventHandler<RuntimeRunningFunctionsChangedEventArgs> RuntimeRunningFunctionsChanged;

		bool RuntimeRunningFunction { get; }

		bool RuntimeExecutionEverPaused { get; }

		Breakpoint CurrentExecutionPausePoint { get; }

		void ResumeExecution(ProcessBreakpointResult resumeArgs);
	}
}
