using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Installs a <see cref="ManagedExceptionHandler"/> onto the UI thread to catch certain exceptions and
	/// provide the general user-experience when they occur.
	/// </summary>
	public class UiExceptionHandler : IDisposable {
		/// <summary>
		/// Initializes a new instance of the <see cref="UiExceptionHandler"/> class.
		/// </summary>
		public UiExceptionHandler () {
			ManagedExceptionHandler.InstallOnCurrentUiThread ();
			// Only clipboard-open errors are handled here; every other exception is passed on by
			// returning false.
			ManagedExceptionHandler.RegisterUiThreadExceptionHandler (HandleClipboardExceptions);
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
				ManagedExceptionHandler.UnregisterUiThreadExceptionHandler (HandleClipboardExceptions);
				ManagedExceptionHandler.UninstallOnCurrentUiThread ();
			}

			m_isDisposed = true;
		}

		/// <summary>
		/// Show an error dialog to the user if the exception is a clipboard error.
		/// </summary>
		/// <param name="e">The exception being rethrown</param>
		/// <returns>
		/// true if it handled the exception, false to indicate it should be rethrown elsewhere
		/// </returns>
		private bool HandleClipboardExceptions (Exception e) {
			if (e is ExternalException ee && ee.IsClipboardException ()) {
				// No parent window and no Retry button: the operation that failed cannot be
				// repeated from here.
				ClipboardUtils.ShowClipboardError(null);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Callback to keep track if dispose is called
		/// </summary>
		private bool m_isDisposed;
	}
}
