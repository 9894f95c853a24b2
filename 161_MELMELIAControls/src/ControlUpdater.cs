/*
 * Counts live instances in one static depth shared by all of them, so Updating is true while any
 * instance is undisposed. A second Dispose does not decrement again.
 */
using System;
using System.Threading;

namespace MELMELIA.Controls
{
	public sealed class ControlUpdater : System.IDisposable
	{
		private bool m_disposed;
		private static int m_updatingControlsDepth;

		public ControlUpdater()
		{
			Interlocked.Increment( ref m_updatingControlsDepth );
		}

		public static bool Updating => m_updatingControlsDepth > 0;

		public void Dispose()
		{
			if (!m_disposed)
			{
				Interlocked.Decrement( ref m_updatingControlsDepth );
			}
			m_disposed = true;
		}
	}
}
