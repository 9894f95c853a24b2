/*
 * Runs the callback passed to the constructor each time Dispose is called.
 */
using System;

namespace Melnotro.GeometryMaker
{
	public class EventDisposible : IDisposable
	{
		private readonly Action onDispose;

		public EventDisposible(Action onDispose)
		{
			this.onDispose = onDispose;
		}

		public void Dispose()
		{
			this.onDispose();
		}
	}
}
