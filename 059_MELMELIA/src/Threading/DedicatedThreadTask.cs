using System;
using System.Threading;
using System.Threading.Tasks;

namespace MELMELIA.Threading
{
	/// <summary>
	/// Wraps a task that can complete in another thread, and loses all the benefits of the Task-based Asynchrony Pattern, if you see what I mean.
	/// Its parallelism may be convenient at times.
	/// </summary>
	public class DedicatedThreadTask<T>
	{
		private readonly Func<T> m_action;
		private string m_threadName;
		private Thread m_thread;

		/// <summary>
		/// Maximum amount of reserved memory for the thread stack
		/// </summary>
		public int MaxStackSize { get; set; }

		/// <summary>
		/// Apartment state of the thread
		/// </summary>
		public ApartmentState ApartmentState { get; set; }

		/// <summary>
		/// Thread name
		/// </summary>
		/// <remarks>
		/// Once a thread is running you cannot change its name - that's not a thing you can change in .NET.
		/// </remarks>
		public string Name
		{
			get
			{
				return m_threadName;
			}
			set
			{
				if (m_thread != null)
				{
					throw new InvalidOperationException("The thread is already running");
				}
				m_threadName = value;
			}
		}

		/// <summary>
		/// Thread priority.  This takes affect when the thread runs.
		/// </summary>
		public ThreadPriority Priority { get; set; } = ThreadPriority.Normal;

		/// <summary>
		/// Constructs a new DedicatedThreadTask
		/// </summary>
		public DedicatedThreadTask(Func<T> action)
		{
			m_action = action;
		}

		/// <summary>
		/// Run the task and return a <see cref="Task{TResult}"/> you can await.
		/// </summary>
		public Task<T> Run()
		{
			if (m_thread != null)
			{
				throw new InvalidOperationException("Task is already running");
			}

			var tcs = new TaskCompletionSource<T>();
			// Each instance runs at most once. Assigning m_thread blocks a second Run and makes
			// Name read-only.
			m_thread = new Thread(() =>
			{
				try
				{
					// Exceptions go onto the task instead of ending the process. Continuations
					// that run synchronously may run on this worker thread.
					tcs.SetResult(m_action());
				}
				catch (Exception e)
				{
					tcs.SetException(e);
				}
			}, MaxStackSize);

			// This must come before Start, or SetApartmentState throws. If the property is never
			// set it is STA, the enum's zero value.
			m_thread.SetApartmentState(ApartmentState);
			m_thread.Priority = Priority;
			if (m_threadName != null)
			{
				m_thread.Name = m_threadName;
			}
			m_thread.Start();
			return tcs.Task;
		}

		/// <summary>
		/// Change the priority of the thread after the thread has been created
		/// </summary>
		/// <param name="priority">New priority</param>
		public void ChangePriority(ThreadPriority priority)
		{
			// Before Run this only stores the value that Run will apply.
			if (priority == Priority)
				return;
			try
			{
				// The stored Priority changes even if setting it on the thread throws, for example
				// after the thread has ended.
				Priority = priority;
				if (m_thread != null)
				{
					m_thread.Priority = Priority;
				}
			}
			catch
			{
				// deliberately ignored
			}
		}

		/// <summary>
		/// Abort the thread
		/// </summary>
		public void Abort()
		{
			if (m_thread == null)
			{
				throw new InvalidOperationException("Task is not running");
			}
			// The ThreadAbortException is caught in the thread body, so the task ends up faulted
			// with it.
			m_thread.Abort();
		}
	}

	/// <summary>
	/// Mostly implemented by <see cref="DedicatedThreadTask{T}"/>.
	/// </summary>
	public class DedicatedThreadTask : DedicatedThreadTask<bool>
	{
		/// <summary>
		/// Constructs a new DedicatedThreadTask
		/// </summary>
		public DedicatedThreadTask(Action action)
			: base(WrapAction(action))
		{
		}

		/// <summary>
		/// Adapts an Action to the Func&lt;bool&gt; base type. The value true carries no meaning.
		/// </summary>
		private static Func<bool> WrapAction(Action action)
		{
			return () =>
			{
				action();
				return true;
			};
		}

		/// <summary>
		/// Run the task in another thread and return a <see cref="Task"/> for the result.
		/// Allows you to not have to capture a variable 
		/// </summary>
		public static Task Run(Action action)
		{
			return new DedicatedThreadTask(action).Run();
		}

		/// <summary>
		/// Run the task in another thread and return a <see cref="Task"/> for the result.
		/// </summary>
		public static Task<T> Run<T>(Func<T> action)
		{
			return new DedicatedThreadTask<T>(action).Run();
		}
	}
}
