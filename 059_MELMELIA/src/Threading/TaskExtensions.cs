/*
 * Extensions that await a task under a time limit, or let a task go while observing any fault it
 * has.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MELMELIA.Threading
{
	public static class TaskExtensions
	{
		public static async Task WithTimeout(this Task task, TimeSpan timeout)
		{
			// If the delay finishes first, TimeoutException is thrown while the original task
			// keeps running; otherwise awaiting the task rethrows its exception or cancellation.
			var completed = await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false);
			if (completed == task)
			{
				await task.ConfigureAwait(false);
			}
			else
			{
				throw new TimeoutException("Awaiting task timed out");
			}
		}

		public static async Task<T> WithTimeout<T>(this Task<T> task, TimeSpan timeout)
		{
			var completed = await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false);
			if (completed == task)
			{
				return await task.ConfigureAwait(false);
			}
			else
			{
				throw new TimeoutException("Awaiting task timed out");
			}
		}

		public static void Abandon(this Task t, TimeSpan? timeout = null)
		{
			try
			{
				// Reading Exception marks a faulted task's exception as observed; a task that is
				// neither completed nor running is neither read nor waited for.
				if (t.IsCompleted)
				{
					// Retrieved for side effect
					// ReSharper disable once UnusedVariable
					var e = t.Exception;
				}
				else if (t.Status == TaskStatus.Running)
				{
					t.Wait(timeout ?? Timeout.InfiniteTimeSpan);
				}
			}
			catch
			{
				// Ignore all errors
			}
		}
	}
}
