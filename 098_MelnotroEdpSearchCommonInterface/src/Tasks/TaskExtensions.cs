/*
 * ConfigureScheduler lets code write "await task.ConfigureScheduler(s)" so that the code after the
 * await runs as a continuation on scheduler s rather than on the captured context. Both awaitables
 * wrap one awaiter that reports completion from the task and schedules the continuation with
 * ContinueWith on the given scheduler.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Melnotro.Edp.Search.Common.Interfaces.Tasks
{
	public struct SchedulerTaskAwaitable
	{
		/// <summary>
		/// GetAwaiter hands back a copy of this struct, which holds only the task and scheduler
		/// references.
		/// </summary>
		private readonly SchedulerTaskAwaiter awaitable;

		public SchedulerTaskAwaitable(Task task, TaskScheduler scheduler)
		{
			awaitable = new SchedulerTaskAwaiter(task, scheduler);
		}
		public SchedulerTaskAwaiter GetAwaiter()
		{
			return awaitable;
		}

		public struct SchedulerTaskAwaiter : INotifyCompletion
		{
			private readonly Task task;
			private readonly TaskScheduler scheduler;

			public SchedulerTaskAwaiter(Task task, TaskScheduler scheduler)
			{
				this.task = task;
				this.scheduler = scheduler;
			}

			public void OnCompleted(Action continuation)
			{
				// Resumes even if the task faulted or was cancelled. GetResult then rethrows
				// the task's exception.
				task.ContinueWith(x => continuation(), scheduler);
			}

			/// <summary>
			/// When the task is already complete, await skips OnCompleted, so the code after it
			/// continues on the current thread and never reaches the scheduler.
			/// </summary>
			public bool IsCompleted
			{
				get { return task.IsCompleted; }
			}

			/// <summary>
			/// Rethrows the exception of a faulted or cancelled task.
			/// </summary>
			public void GetResult()
			{
				task.GetAwaiter().GetResult();
			}
		}
	}
	public struct SchedulerTaskAwaitable<TResult>
	{
		private readonly SchedulerTaskAwaiter awaitable;

		public SchedulerTaskAwaitable(Task<TResult> task, TaskScheduler scheduler)
		{
			awaitable = new SchedulerTaskAwaiter(task, scheduler);
		}
		public SchedulerTaskAwaiter GetAwaiter()
		{
			return awaitable;
		}

		public struct SchedulerTaskAwaiter : INotifyCompletion
		{
			private readonly Task<TResult> task;
			private readonly TaskScheduler scheduler;

			public SchedulerTaskAwaiter(Task<TResult> task, TaskScheduler scheduler)
			{
				this.task = task;
				this.scheduler = scheduler;
			}

			public void OnCompleted(Action continuation)
			{
				// As in the non-generic awaiter, the continuation runs whether the task succeeded,
				// faulted or was cancelled.
				task.ContinueWith(x => continuation(), this.scheduler);
			}

			public bool IsCompleted
			{
				get { return task.IsCompleted; }
			}

			public TResult GetResult()
			{
				// Reading Result rethrows a fault wrapped in AggregateException, whereas the
				// non-generic awaiter rethrows the original exception.
				return task.Result;
			}
		}
	}

	public static class TaskExtensions
	{
		public static SchedulerTaskAwaitable ConfigureScheduler(this Task task, TaskScheduler scheduler)
		{
			return new SchedulerTaskAwaitable(task, scheduler);
		}

		public static SchedulerTaskAwaitable<TResult> ConfigureScheduler<TResult>(this Task<TResult> task, TaskScheduler scheduler)
		{
			return new SchedulerTaskAwaitable<TResult>(task, scheduler);
		}
	}
}
