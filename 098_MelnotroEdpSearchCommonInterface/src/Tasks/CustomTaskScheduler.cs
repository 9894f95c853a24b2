/*
 * Runs queued tasks on dedicated background threads, up to maxThreads, and keeps the queue
 * reorderable. The queue is a linked list locked on itself; QueueTask appends and may start a
 * thread, and each thread takes tasks from the front until it has been idle for 10 seconds,
 * polling every millisecond. A thread that exits with tasks still queued starts a replacement.
 * Tasks may run inline only on this scheduler's own threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Melnotro.Edp.Search.Common.Interfaces.Tasks
{
	/// <summary>
	/// This scheduler does not use the standard thread pool as it needs to track the state of long-running threads.
	/// </summary>
	public class CustomTaskScheduler : TaskScheduler
	{
		private const int MinThreads = 1;
		private const int MaxThreadIdleTime = 10000;
		/// <summary>
		/// True only on this scheduler's worker threads, which is how TryExecuteTaskInline refuses
		/// to inline on any other thread.
		/// </summary>
		[ThreadStatic] private static bool processingTasks;

		/// <summary>
		/// Static, so thread name numbers increase across all instances.
		/// </summary>
		private static int counter;
		private readonly int maxThreads;
		private readonly ThreadPriority priority;
		private int workThreads;
		private readonly LinkedList<Task> tasks = new LinkedList<Task>();

		public CustomTaskScheduler(int maxThreads = 0, ThreadPriority priority = ThreadPriority.Normal)
		{
			// Values below 1, including the default 0, become 1.
			if (maxThreads < MinThreads) maxThreads = MinThreads;
			this.maxThreads = maxThreads;
			this.priority = priority;
		}

		/// <summary>
		/// Works only while the task is still queued; once a worker has taken it, this returns
		/// false. Find is a linear scan.
		/// </summary>
		public bool Prioritize(Task task)
		{
			lock (tasks)
			{
				var node = tasks.Find(task);
				if (node != null)
				{
					tasks.Remove(node);
					tasks.AddFirst(node);
					return true;
				}
			}
			return false;
		}

		public bool Deprioritize(Task task)
		{
			lock (tasks)
			{
				var node = tasks.Find(task);
				if (node != null)
				{
					tasks.Remove(node);
					tasks.AddLast(node);
					return true;
				}
			}
			return false;
		}

		private void AddTask(Task task)
		{
			lock (tasks)
			{
				tasks.AddLast(task);

				// The check and StartNewThread's increment both happen under the queue lock, as
				// does the decrement when a thread exits, so AddTask never starts more than
				// maxThreads threads.
				if (Interlocked.CompareExchange(ref workThreads, 0, 0) >= maxThreads) return;

				StartNewThread();
			}
		}

		private bool RemoveTask(Task task)
		{
			lock (tasks)
			{
				return tasks.Remove(task);
			}
		}

		private Task GetTask()
		{
			lock (tasks)
			{
				if (tasks.Count == 0) return null;

				var task = tasks.First.Value;

				tasks.RemoveFirst();

				return task;
			}
		}

		private void StartNewThread()
		{
			Interlocked.Increment(ref workThreads);

			var thread = new Thread(() =>
			{
				processingTasks = true;

				try
				{
					var timer = new Stopwatch();
					timer.Start();

					// The timer restarts after each task, so a thread exits only after 10000 ms
					// with no work.
					while (timer.ElapsedMilliseconds < MaxThreadIdleTime)
					{
						var task = GetTask();
						if (task == null)
						{
							Thread.Sleep(1); // increases responsiveness in combination with restart below
							continue;
						}

						TryExecuteTask(task);

						timer.Restart();
					}

					timer.Stop();
				}
				finally
				{
					processingTasks = false;
					// Decrementing and checking the queue under the lock covers a task queued
					// while this thread was leaving, which AddTask would have skipped because the
					// count was still at the maximum.
					lock (tasks)
					{
						Interlocked.Decrement(ref workThreads);
						if (tasks.Count > 0) StartNewThread();
					}
				}
			})
			{
				// Background threads do not keep the process alive at exit.
				Priority = priority,
				IsBackground = true,
				Name = "Caching thread " + Interlocked.Increment(ref counter)
			};

			thread.Start();
		}

		protected override void QueueTask(Task task)
		{
			AddTask(task);
		}

		protected override bool TryDequeue(Task task)
		{
			return RemoveTask(task);
		}

		public override int MaximumConcurrencyLevel
		{
			get { return maxThreads; }
		}

		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
		{
			// Off the worker threads the task stays queued for a worker; a previously queued task
			// must first be removed from the queue so it does not also run from there.
			if (!processingTasks) return false;

			if (taskWasPreviouslyQueued)
			{
				return TryDequeue(task) && TryExecuteTask(task);
			}

			return TryExecuteTask(task);
		}

		protected override IEnumerable<Task> GetScheduledTasks()
		{
			var lockTaken = false;
			try
			{
				// Does not wait for the lock; if another thread holds it, NotSupportedException is
				// thrown.
				Monitor.TryEnter(tasks, ref lockTaken);
				if (lockTaken)
				{
					return tasks;
				}

				throw new NotSupportedException();
			}
			finally
			{
				if (lockTaken) Monitor.Exit(tasks);
			}
		}
	}
}
