/*
 * Counts nested suspensions of continuous compilation for one context and reports, through its
 * bool results, whether a suspend or resume call changes the effective state.
 */
using System;
using NLog;

namespace Melnotro.Sch.Compilation.Utils
{
	internal class SuspendController
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		private readonly string context;
		private readonly bool firstResumeSucceed;
		private int suspendCount;

		public SuspendController(string context, bool firstResumeSucceed = true)
		{
			this.context = context;
			this.firstResumeSucceed = firstResumeSucceed;
		}

		public bool Suspend()
		{
			suspendCount++;
			Logger.Info("Continuous compilation suspended ({0}): {1}", context, suspendCount);
			// With firstResumeSucceed, only the first suspend returns true and any resume clears
			// the count; otherwise every suspend returns true and only the resume reaching zero
			// does.
			return !firstResumeSucceed || suspendCount == 1;
		}

		public bool Resume()
		{
			if (suspendCount == 0)
				throw new InvalidOperationException("Continuous compilation is not suspended");

			var isResumeSucceed = firstResumeSucceed ? ResetCount() : DecrementCount();
			Logger.Info("Continuous compilation resumed ({0}): {1}", context, suspendCount);
			return isResumeSucceed;
		}

		private bool DecrementCount()
		{
			return (--suspendCount == 0);
		}

		private bool ResetCount()
		{
			suspendCount = 0;
			return true;
		}

		public bool IsSuspended()
		{
			return suspendCount != 0;
		}
	}
}
