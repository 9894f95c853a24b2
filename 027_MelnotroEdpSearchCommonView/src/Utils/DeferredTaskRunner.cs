/*
 * Debounces work. Each ExecuteAsync call bumps the shared locker counter, waits the delay, and
 * runs the task only if no later call has bumped it since. A burst of calls therefore runs the
 * work once, after the last call's delay. Running resets the counter to 0.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public sealed class DeferredTaskRunner
	{
		/// <summary>
		/// A runner with no delay whose work is an already completed task.
		/// </summary>
		public static DeferredTaskRunner Empty { get; } = new DeferredTaskRunner(() => Task.FromResult(false), 0);

		private readonly Func<Task> taskFactory;

		private readonly Func<object, Task> taskFunc;

		private readonly int millisecondsDelay;
		private int locker;

		public DeferredTaskRunner(Func<Task> taskFactory, int millisecondsDelay)
		{
			this.taskFactory = taskFactory;
			this.millisecondsDelay = millisecondsDelay;
			this.locker = 0;
		}

		public DeferredTaskRunner(Func<object, Task> taskFunc, int millisecondsDelay)
		{
			this.taskFunc = taskFunc;
			this.millisecondsDelay = millisecondsDelay;
			this.locker = 0;
		}

		public DeferredTaskRunner(Action taskAction, int millisecondsDelay)
            : this(() => Task.Factory.StartNew(taskAction), millisecondsDelay)
		{
		}

		public async Task ExecuteAsync()
		{
			var current = Interlocked.Increment(ref locker);

			await Task.Delay(millisecondsDelay).ConfigureAwait(true);

			// Example: three calls within the delay take 1, 2 and 3; when they wake, only the
			// third still finds 3, swaps it to 0 and runs, while the first two see a mismatch and
			// return.
			if (Interlocked.CompareExchange(ref locker, 0, current) != current)
			{
				return;
			}

			// This overload uses taskFactory, which the Func<Task> and Action constructors set and
			// the Func<object, Task> constructor leaves null.
			await taskFactory().ConfigureAwait(true);
		}

		public async Task ExecuteAsync(object param)
		{
			var current = Interlocked.Increment(ref locker);

			await Task.Delay(millisecondsDelay).ConfigureAwait(true);

			if (Interlocked.CompareExchange(ref locker, 0, current) != current)
			{
				return;
			}

			// Needs the Func<object, Task> constructor, the only one that sets taskFunc.
			await taskFunc(param).ConfigureAwait(true);
		}
	}
}
