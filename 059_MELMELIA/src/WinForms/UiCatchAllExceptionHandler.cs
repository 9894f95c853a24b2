using System;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.WinForms {
	/// <summary>
	/// This class is used by test runners etc. to catch all unhandled exceptions on the UI thread and shut the application
	/// down with details of the issue.
	/// </summary>
	public class UiCatchAllExceptionHandler : IDisposable {
		/// <summary>
		/// Indicates the exception that occurred, if any. If there was no exception, this is null.
		/// </summary>
		public Exception UnhandledException { get; private set; }

		/// <summary>
		/// Event raised if there is an unhandled exception on the UI thread.
		/// </summary>
		public event EventHandler<Exception> OnUnhandledException;

		/// <summary>
		/// Initializes a new instance of the <see cref="UiCatchAllExceptionHandler"/> class.
		/// </summary>
		public UiCatchAllExceptionHandler () {
			// Install must come before registering, so the handler is attached to the handler
			// installed on this thread.
			ManagedExceptionHandler.InstallOnCurrentUiThread ();
			// Registered last, so the handlers registered before it get the exception first.
			ManagedExceptionHandler.RegisterUiThreadExceptionHandler (HandleException, ManagedExceptionHandlerPriority.Last);
		}

		/// <summary>
		/// Release exception handling
		/// </summary>
		public void Dispose () {
			Dispose (true);
		}

		/// <summary>
		/// Dispose of this object's resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing) {
			// Undoes the constructor in reverse order. m_isDisposed makes repeated calls do
			// nothing.
			if (!this.m_isDisposed && disposing) {
				ManagedExceptionHandler.UnregisterUiThreadExceptionHandler (HandleException);
				ManagedExceptionHandler.UninstallOnCurrentUiThread ();
			}

			m_isDisposed = true;
		}

		/// <summary>
		/// Rethrows any exception that occurred on the UI thread
		/// </summary>
		/// <remarks>Call should be wrapped in a try/catch as it can throw exceptions.</remarks>
		public void RethrowAnyUnhandledException () {
			var e = UnhandledException;
			if (e != null) {
				// Clear exception, so cleaning up the synchronization context doesn't re-raise it
				UnhandledException = null;
				// Because the field was cleared above, each exception is rethrown at most once.
				e.Rethrow ();
			}
		}

		/// <summary>
		/// If an exception occurred and was caught, this will perform the necessary clean up to re-enable code that
		/// expects the queue to be in a working state.
		/// </summary>
		public static void PerformCleanupIfAnyUnhandledExceptions() {
			// The flag is per thread, so cleanup only happens on the UI thread that recorded the
			// failure.
			if (m_unhandledException && SynchronizationContext.Current is WindowsFormsSynchronizationContext synchronizationContext) {
				m_unhandledException = false;
				synchronizationContext.TearDownUiQueues();
			}
		}

		/// <summary>
		/// Writes the exception to the console, records it and exits the UI thread.
		/// </summary>
		/// <param name="e">The exception being rethrown</param>
		/// <returns>
		/// true if it handled the exception, false to indicate it should be rethrown elsewhere
		/// </returns>
		private bool HandleException (Exception e) {
			// Track that something has gone wrong
			m_unhandledException = true;

			// Console output keeps the details visible after the UI thread has exited.
			Console.WriteLine ("Unhandled exception on UI thread:");
			Console.WriteLine (e.Dump () ?? string.Empty);

			// Stored before the event is raised, so subscribers can already read
			// UnhandledException.
			UnhandledException = e;
			OnUnhandledException?.Invoke (this, e);
			// Ends this thread's message loop. Returning true marks the exception as handled here.
			Application.ExitThread ();

			return true;
		}

		/// <summary>
		/// Callback to keep track if dispose is called
		/// </summary>
		private bool m_isDisposed;

		/// <summary>
		/// Boolean tracking whether an unhandled exception occurred. This is here to assert the synchronization context and
		/// message queues are in a working state before invoking code that relies on them
		/// </summary>
		[ThreadStatic]
		private static bool m_unhandledException;
	}
}
