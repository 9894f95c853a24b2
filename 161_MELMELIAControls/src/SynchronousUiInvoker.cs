/*
 * Runs every action immediately on the calling thread, Post included, so InvokeRequired is always
 * false.
 */
using System;

namespace MELMELIA.Controls
{
	public class SynchronousUiInvoker : IUiInvoker
	{
		public bool InvokeRequired => false;

		public void Post(Action action)
		{
			action();
		}

		public void Send(Action action)
		{
			action();
		}

		public T Send<T>(Func<T> action)
		{
			return action();
		}
	}
}
