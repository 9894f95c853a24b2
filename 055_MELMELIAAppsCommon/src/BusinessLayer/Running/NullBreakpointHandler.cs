/*
 * Breakpoint handler for use without a debugger: it reports that nothing is running or paused and
 * gives no pause point. It drops every event subscription, so no handler is ever called, and it
 * throws NotSupportedException if asked to resume.
 */
using System;
using Autofac;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	[Lifetime(Lifetime.ApplicationSingleton)]
	public class NullBreakpointHandler : IBreakpointHandler
	{
		public bool RuntimeRunningFunction => false;
		public bool RuntimeExecutionEverPaused => false;
		public Breakpoint CurrentExecutionPausePoint => null;

		public event EventHandler<BreakpointEventArgs> ExecutionPaused
		{
			add
			{
			}
			remove
			{
			}
		}

		public event EventHandler ExecutionResuming
		{
			add
			{
			}
			remove
			{
			}
		}

		public event EventHandler ExecutionAborting
		{
			add
			{
			}
			remove
			{
			}
		}

		public event EventHandler<RuntimeRunningFunctionsChangedEventArgs> RuntimeRunningFunctionsChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		public void ResumeExecution(ProcessBreakpointResult resumeArgs)
		{
			throw new NotSupportedException();
		}
	}
}
