/*
 * Adapts event handlers to plain callbacks. The non-generic form ignores sender and arguments,
 * while the generic one forwards both.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Runtime.Isolation {
	/// <summary>
	/// Handler has the EventHandler signature, so it can be subscribed to an event that then
	/// triggers the stored callback.
	/// </summary>
	internal class RemoteEventStub : DeterministicMarshalByRefObject {
		private readonly Action m_callback;

		public RemoteEventStub(Action callback)
		{
			this.m_callback = callback;
		}

		public void Handler(object sender, EventArgs e)
		{
			this.m_callback();
		}
	}

	internal class RemoteEventStub<T> : DeterministicMarshalByRefObject where T : EventArgs {
		private readonly Action<object, T> m_callback;

		public RemoteEventStub(Action<object, T> callback)
		{
			this.m_callback = callback;
		}

		public void Handler(object sender, T e)
		{
			this.m_callback(sender, e);
		}
	}
}
