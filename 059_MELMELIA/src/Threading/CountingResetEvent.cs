/*
 * Counts outstanding work and lets callers block until the count returns to zero. Increment and
 * Decrement change the count atomically, and only the moves between zero and one touch the
 * underlying event, which WaitAll waits on.
 */
using System;
using System.Threading;

namespace MELMELIA.Threading
{
	/// <summary>
	/// Counted version of <see cref="ManualResetEventSlim"/>. Increment with <see cref="Increment"/>
	/// (<see cref="ManualResetEventSlim.Reset"/>) and decrement with <see cref="Decrement"/>
	/// (<see cref="ManualResetEventSlim.Set"/>).
	/// </summary>
	public class CountingResetEvent : IDisposable
	{
		/// <summary>
		/// The event starts signalled, so WaitAll returns at once while nothing has been counted.
		/// </summary>
		private readonly ManualResetEventSlim m_manualResetEvent = new ManualResetEventSlim(true);
		private int m_threadCount;
		private bool m_isDisposed;

		#region IDisposable Support

		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					m_manualResetEvent.Dispose();
				}
			}
			m_isDisposed = true;
		}

		public void Dispose() => Dispose(true);

		#endregion

		public void Increment()
		{
			if (Interlocked.Increment(ref m_threadCount) == 1)
			{
				m_manualResetEvent.Reset();
			}
		}

		public void Decrement()
		{
			int newCount = Interlocked.Decrement(ref m_threadCount);

			// Only the call that brings the count back to zero signals waiters; going from 2 to 1
			// leaves them blocked.
			if (newCount == 0)
			{
				m_manualResetEvent.Set();
			}
			else if (newCount < 0)
			{
				throw new System.InvalidOperationException("Cannot decrement the counter below 0");
			}
		}

		public void WaitAll()
		{
			m_manualResetEvent.Wait();
		}
	}
}
