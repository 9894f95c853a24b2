/*
 * Helpers that await a task while swallowing some or all of its exceptions. Forget observes a task
 * in fire-and-forget fashion, so its failure is dropped.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public static class TaskExtensions
	{
		public static async void Forget(this Task task)
		{
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception)
			{
			}
		}

		public static async Task IgnoreExceptions(this Task task, params Type[] allowedExceptionTypes)
		{
			try
			{
				await task.ConfigureAwait(false);
            }
			catch (Exception ex)
			{
				// Matching is by exact type: with OperationCanceledException allowed, a
				// TaskCanceledException is still rethrown, unlike IgnoreCancellation, which
				// catches subclasses too.
				if (!allowedExceptionTypes.Contains(ex.GetType()))
				{
					throw;
				}
			}
		}

		public static async Task IgnoreAllExceptions(this Task task)
		{
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception)
			{
			}
		}

		public static async Task IgnoreCancellation(this Task task)
		{
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (OperationCanceledException)
			{
			}
		}
	}
}
