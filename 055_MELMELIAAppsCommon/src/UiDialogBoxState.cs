using System;
using System.Threading.Tasks;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
	public abstract class UiDialogBoxState<TArgs, TResult> : IUiDialogBoxState<TResult> where TArgs : EventArgs
	{
		private bool m_haveSetResult = false;
		/// <summary>
		/// Result blocks until SetResult is called.
		/// </summary>
		private readonly TaskCompletionSource<TResult> m_tcs = new TaskCompletionSource<TResult>();
		private readonly object m_resultLock = new object();

		public readonly TArgs Args;

		public TResult Result => m_tcs.Task.Result;

		protected UiDialogBoxState(TArgs e) => Args = Guard.AgainstNull(e, nameof(e));

		/// <summary>
		/// A state object representing the arguments for an event from a dialog box. 
		/// </summary>
		/// <param name="e">The arguments for an event from some UI element.</param>
		/// <param name="continuation">The appropriate logic for processing the dialog box's result whenever it arrives. Must be non-null.</param>
		protected UiDialogBoxState(TArgs e, Action<Task<TResult>> continuation)
		{
			Args = Guard.AgainstNull(e, nameof(e));
			Guard.AgainstNull(continuation, nameof(continuation));

			// ExecuteSynchronously will run the continuation in the same dynamic scope as the calling thread.
			// This is only safe if this continuation either has short-lived behaviour (e.g. writing to a field)
			// or can long-livedbehaviour can run in parallel (e.g. spawning a background thread) without affecting subsequent executions.
			// If the latter case and the dev forgets to use a background thread, weird behaviour might appear in parallel tasks.
			// If/when this comes up, then we should consider using 'Task.Run' internally then instead of ExecuteSynchronously.
			m_tcs.Task.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
		}

		public void SetResult( TResult result )
		{
			// The lock plus flag make SetResult idempotent: only the first result is kept, and
			// later calls are ignored instead of throwing.
			lock(m_resultLock)
			{
				if(m_haveSetResult)
					return;

				m_tcs.SetResult(result);
				m_haveSetResult = true;
			}
		}
	}
}
