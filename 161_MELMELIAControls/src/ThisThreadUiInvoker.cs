/*
 * Sends and posts work through the SynchronizationContext that was current at construction, or the
 * one taken later by Capture. IsCaptured reports whether a context is held, and Capture throws
 * when the calling thread has none.
 */
using System;
using System.Threading;
using MELMELIA.DI;
using MELMELIA.Threading;

namespace MELMELIA.Controls
{
	public class ThisThreadUiInvoker : IUiInvoker
	{
		SynchronizationContext m_context;

		public bool IsCaptured => m_context != null;

		public ThisThreadUiInvoker()
		{
			m_context = SynchronizationContext.Current;
		}

		public void Capture()
		{
			if (SynchronizationContext.Current == null)
				throw new InvalidOperationException("No SynchronizationContext is set on this thread");

			m_context = SynchronizationContext.Current;
		}

		/// <summary>
		/// Compares context references, so any thread whose current context is a different object
		/// reports true.
		/// </summary>
		public bool InvokeRequired => SynchronizationContext.Current != m_context;

		public void Send(Action action)
		{
			m_context.Send( action );
		}

		public T Send<T>(Func<T> action)
		{
			T result = default;
			m_context.Send(() => result = action());
			return result;
		}

		public void Post(Action action)
		{
			m_context.Post( action );
		}
	}
}
