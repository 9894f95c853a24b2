using System;
using System.Threading.Tasks;

namespace MELMELIA.Threading
{
	/// <summary>
	/// Test if a condition becomes true within some number of repeated tests.
	/// Tests with current configured synchronisation context, i.e.: if we're in, for example, a Windows message pump, the GUI won't freeze whilst we're counting.
	/// </summary>
	public static class Poll
	{
		/// <summary>
		/// Repeat the predicate <paramref name="predicate"/> every <paramref name="pollPeriod"/> until it
		/// either returns <c>true</c>, or we have polled it for <paramref name="maxPollTime"/>.
		/// </summary>
		/// <param name="predicate">
		/// Delegate to poll, called once then repeatedly on further iterations. Remember that this may be
		/// repeatedly called from different threads.
		/// </param>
		/// <param name="pollPeriod">Time to wait between polling</param>
		/// <param name="maxPollTime">
		/// Time at which we give up, regardless of the results of the test
		/// </param>
		/// <returns>
		/// <c>true</c> if the predicate returned <c>true</c> before the elapsed time
		/// </returns>
		public static async Task<bool> UntilAsync(Func<bool> predicate, TimeSpan maxPollTime, TimeSpan? pollPeriod = null)
		{
			pollPeriod = pollPeriod ?? TimeSpan.FromMilliseconds(50);

			// For example, 1 s divided by the 50 ms default gives 20 checks. A maxPollTime shorter
			// than the period gives 0 checks and returns false without calling the predicate. A
			// zero period throws DivideByZeroException.
			long maxIterations = maxPollTime.Ticks / pollPeriod.Value.Ticks;

			for (int i = 0; i < maxIterations; i++)
			{
				if (predicate())
					return true;
				// The await resumes on the captured context, so a UI thread keeps pumping. Time
				// spent in the predicate is not counted, so the real time taken can exceed
				// maxPollTime.
				await Task.Delay(pollPeriod.Value);
			}

			return false;
		}
	}
}
