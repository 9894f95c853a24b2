/*
 * Runs work through a plain SynchronizationContext that has no thread affinity, so InvokeRequired
 * is always false; the generic Send captures the result in a local variable.
 */
using System;
using System.Threading;
using MELMELIA.DI;
using MELMELIA.Threading;

namespace MELMELIA.Controls
{
	public class FreeThreadedUiInvoker : IUiInvoker
	{
		readonly SynchronizationContext m_context = new SynchronizationContext();

		public bool InvokeRequired => false;

		public void Send( Action action )
		{
			m_context.Send( action );
		}

		public T Send<T>(Func<T> action)
		{
			T result = default;
			m_context.Send(() => result = action());
			return result;
		}

		public void Post( Action action )
		{
			m_context.Post( action );
		}
	}
}
