using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.Common;

namespace MELMELIA.Threading
{
	/// <summary>
	/// A <see cref="SynchronizationContext"/> which manages its own queue which is processed by a
	/// dedicated thread.
	/// </summary>
	[SecurityPermission(SecurityAction.Demand, ControlThread = true)]
	public class SingleThreadSynchronizationContext
		: SynchronizationContext
		, IDisposable
	{
		/// <summary>
		/// The semaphore count follows the number of queued items, and the worker blocks on it
		/// while the queue is empty.
		/// </summary>
		private readonly Semaphore m_itemAdded = new Semaphore(0, int.MaxValue);
		private readonly Queue<WorkItem> m_queue = new Queue<WorkItem>();
		private readonly WorkerThread m_workerThread;
		private TaskFactory m_factory;
		private bool m_disposed;

		public TaskFactory TaskFactory => m_factory ?? (m_factory = new TaskFactory(m_workerThread.Scheduler));

		public SingleThreadSynchronizationContext() :
			this(ApartmentState.MTA)
		{
		}

		public SingleThreadSynchronizationContext(ApartmentState apartmentState)
		{
			m_workerThread = new WorkerThread(this, apartmentState);
		}

		private void QueueWorkItem(WorkItem workItem)
		{
			lock (m_queue)
			{
				m_queue.Enqueue(workItem);
				m_itemAdded.Release();
			}
		}

		private WorkItem GetNext()
		{
			m_itemAdded.WaitOne();
			lock (m_queue)
			{
				// An empty queue after waking happens once Kill has signalled the semaphore.
				// Returning null lets the worker go back and check its stop flag.
				if (m_queue.Count == 0)
					return null;
				return m_queue.Dequeue();
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if (disposing && !m_disposed)
			{
				// Poison the sync context thread; Kill sets the stop flag and wakes the worker.
				// Must not be called from the worker thread, because Join would then wait on
				// itself.
				m_workerThread.Kill();
				m_itemAdded.Close();
				m_disposed = true;
			}
		}

		public override SynchronizationContext CreateCopy()
		{
			// Copies are the same instance, so the check of Current in Send still matches on the
			// worker.
			return this;
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			var workItem = new WorkItem(d, state, false);
			QueueWorkItem(workItem);
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			// On the worker thread the delegate runs inline, because queuing it would wait on an
			// item that only this thread can run.
			if (SynchronizationContext.Current == this)
			{
				d(state);
			}
			else
			{
				var workItem = new WorkItem(d, state, true);
				QueueWorkItem(workItem);
				workItem.AsyncWaitHandle.WaitOne();
				// An exception caught on the worker is thrown again to the caller of Send.
				if (workItem.Exception != null)
					workItem.Exception.Rethrow();
			}
		}

		private class WorkerThread
		{
			private readonly SingleThreadSynchronizationContext m_context;
			private readonly Thread m_threadObj;
			private volatile TaskScheduler m_scheduler;
			private volatile bool m_stop;

			public TaskScheduler Scheduler
			{
				get
				{
					// Spins until Run has created the scheduler on the worker thread, which
					// happens only after it has set the context.
					while (m_scheduler == null)
					{
						Thread.Yield();
					}
					return m_scheduler;
				}
			}

			public WorkerThread(SingleThreadSynchronizationContext context, ApartmentState apartmentState)
			{
				m_context = context;
				m_threadObj = new Thread(Run);
				// A background thread does not keep the process alive.
				m_threadObj.IsBackground = true;
				m_threadObj.Name = context.GetType().Name;
				m_threadObj.SetApartmentState(apartmentState);
				m_threadObj.Start();
			}

			private void Run()
			{
				// Associate current OS thread with this sync context
				SetSynchronizationContext(m_context);
				m_scheduler = TaskScheduler.FromCurrentSynchronizationContext();

				while (!m_stop)
				{
					// The stop flag is checked only between items, so Kill waits for the current
					// item to finish.
					WorkItem workItem = m_context.GetNext();
					workItem?.CallBack();
				}
			}
			
			public void Kill()
			{
				if (m_threadObj.IsAlive)
				{
					m_stop = true;
					m_context.m_itemAdded.Release();
					m_threadObj.Join();
				}
			}
		}

		private class WorkItem
		{
			private readonly SendOrPostCallback m_method;
			private readonly object m_state;
			private readonly EventWaitHandle m_waitHandle;

			public WaitHandle AsyncWaitHandle
			{
				get
				{
					return m_waitHandle;
				}
			}

			public Exception Exception { get; private set; }

			public WorkItem(SendOrPostCallback method, object state, bool sync)
			{
				m_method = method;
				m_state = state;
				if (sync)
				{
					m_waitHandle = new ManualResetEvent(false);
				}
			}

			public void CallBack()
			{
				try
				{
					m_method(m_state);
				}
				catch (Exception e)
				{
					Exception = e;
				}
				finally
				{
					// Always release any waiting handles, otherwise the sender will freeze
					m_waitHandle?.Set();
				}
			}
		}
	}
}
