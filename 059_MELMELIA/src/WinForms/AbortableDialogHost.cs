using System;
using System.Globalization;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.WinForms {
	/// <summary>
	/// This class is designed to make it easy to show modal dialog boxes that can be automatically closed at any time
	/// from a separate thread.
	/// This is primarily useful for outputting information dialogs while a long-running operation is performed in the
	/// background.
	/// </summary>
	public class AbortableDialogHost : IAbortable {

		/// <summary>
		/// The last created window that was a dialog box
		/// </summary>
		private IntPtr m_hwnd;

		/// <summary>
		/// Set to <code>true</code> once <see cref="Abort"/> has been called
		/// </summary>
		private bool m_aborted;

		/// <summary>
		/// Displays the dialog box managed by the <see cref="AbortableDialogHost"/>.
		/// </summary>
		/// <param name="displayer">A function that should contain the dialog box code</param>
		/// <returns>The result of the dialog box as per calling ShowDialog - in this case the result of displayer.</returns>
		public DialogResult Show(Func<DialogResult> displayer) {
			using CbtHook hook = new();
			// Handlers are attached before Install so that no window created after the hook goes
			// live is missed.
			hook.WindowCreated += WindowCreated;
			hook.WindowDestroyed += WindowDestroyed;
			// The hook must be live before the dialog code runs, or the dialog's creation would
			// not be seen and Abort could not find it. The using block removes the hook when Show
			// returns.
			hook.Install();

			// Reset on every Show, so an abort from an earlier run does not change this result.
			m_aborted = false;
			DialogResult result = displayer.Invoke();
			// None tells the caller the dialog was closed by Abort rather than by the user.
			// Whatever the dialog returned is ignored in that case.
			return m_aborted ? DialogResult.None : result;
		}

		/// <summary>
		/// Close the dialog box managed by this <see cref="AbortableDialogHost"/>.
		/// If there's no dialog box managed then calling this is safe - it has no effect.
		/// </summary>
		public void Abort() {
			// Set before closing the window so that Show already sees the abort when the dialog
			// call returns.
			m_aborted = true;

			// Zero means no dialog is being tracked, so the call only records the abort.
			IntPtr hwnd = m_hwnd;
			if (hwnd != IntPtr.Zero) {
				// The owning thread handles the message, so this works from any thread.
				User.PostMessage(hwnd, WindowsMessage.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Callback for <see cref="CbtHook"/> <see cref="CbtHook.WindowCreated"/> so we can track when a new window is displayed
		/// </summary>
		private void WindowCreated(object sender, CbtEventArgs e) {
			// We only care about new windows that are blocking dialog boxes
			// There are many temporary ones that are children of the first created, often named like "ToolTips", "SysShadow", etc.
			// We just want the first one, which is the dialog box
			if (e.IsDialogWindow && m_hwnd == IntPtr.Zero) {
				// Only the first dialog is kept. Later dialogs are ignored until this one is
				// destroyed and the handle is cleared.
				m_hwnd = e.Handle;
			}
		}

		/// <summary>
		/// Callback for <see cref="CbtHook"/> <see cref="CbtHook.WindowDestroyed"/> so we can track when a window is destroyed
		/// </summary>
		private void WindowDestroyed(object sender, CbtEventArgs e) {
			// We only care about the dialog being destroyed
			if (e.Handle == m_hwnd) {
				// Clearing the handle lets the next dialog be tracked and stops Abort from
				// destroying a handle that is no longer valid.
				m_hwnd = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// Data describing the Windows event that occurred (window created/destroyed/activated)
	/// </summary>
	public class CbtEventArgs : EventArgs {
		/// <summary>
		/// The window handle of the window that has been created/destroyed/activated
		/// </summary>
		public IntPtr Handle { get; }

		/// <summary>
		/// The title (or text) of the window
		/// </summary>
		public string Title { get; }

		/// <summary>
		/// The class name of the window
		/// </summary>
		public string ClassName { get; }

		/// <summary>
		/// Whether the window is a dialog window
		/// </summary>
		public bool IsDialogWindow { get; }

		/// <summary>
		/// Initializes a new instance of <see cref="CbtEventArgs"/>
		/// </summary>
		/// <param name="handle">The window that triggered the event</param>
		/// <param name="title">The title of the window</param>
		/// <param name="className">The class name of the window</param>
		/// <param name="isDialog">Whether it's a dialog window or not</param>
		public CbtEventArgs (IntPtr handle, string title, string className, bool isDialog) {
			Handle = handle;
			Title = title;
			ClassName = className;
			IsDialogWindow = isDialog;
		}

		/// <summary>
		/// Describes the window
		/// </summary>
		public override string ToString () {
			// Invariant culture and a hex handle keep the text the same on every locale, for
			// example "Handle=0x1A2B ...".
			return string.Format (CultureInfo.InvariantCulture, "Handle=0x{0:X} Title=\"{1}\" ClassName={2} IsDialogWindow={3}",
				Handle, Title, ClassName, IsDialogWindow);
		}
	}

	/// <summary>
	/// Hooks into Windows to receive callbacks about window creation/destruction/activation
	/// </summary>
	public class CbtHook : WindowsHook {
		/// <summary>
		/// Occurs when a window is created
		/// </summary>
		public event EventHandler<CbtEventArgs> WindowCreated;

		/// <summary>
		/// Occurs when a window is destroyed
		/// </summary>
		public event EventHandler<CbtEventArgs> WindowDestroyed;

		/// <summary>
		/// Occurs when a window is activated
		/// </summary>
		public event EventHandler<CbtEventArgs> WindowActivated;

		/// <summary>
		/// Initializes a new instance of <see cref="CbtHook"/>
		/// </summary>
		public CbtHook () : base (HookType.Cbt) {
		}

		/// <summary>
		/// Handle a call from Windows
		/// </summary>
		protected override void OnHookInvoked (HookCode code, IntPtr wParam, IntPtr lParam) {
			// For these three CBT codes wParam carries the window handle. Any other code is
			// ignored.
			switch ((CbtHookAction)code) {
				case CbtHookAction.CreateWnd:
					OnWindowCreated (wParam);
					break;

				case CbtHookAction.DestroyWnd:
					OnWindowDestroyed (wParam);
					break;

				case CbtHookAction.Activate:
					OnWindowActivated (wParam);
					break;
			}
		}

		/// <summary>
		/// Raises <see cref="WindowCreated"/>
		/// </summary>
		protected virtual void OnWindowCreated (IntPtr wParam) {
			this.WindowCreated?.Invoke (this, GetWindowData (wParam));
		}

		/// <summary>
		/// Raises <see cref="WindowDestroyed"/>
		/// </summary>
		protected virtual void OnWindowDestroyed (IntPtr wParam) {
			this.WindowDestroyed?.Invoke (this, GetWindowData (wParam));
		}

		/// <summary>
		/// Raises <see cref="WindowActivated"/>
		/// </summary>
		protected virtual void OnWindowActivated (IntPtr wParam) {
			this.WindowActivated?.Invoke (this, GetWindowData (wParam));
		}

		/// <summary>
		/// Builds a <see cref="CbtEventArgs"/> with details of the window that generated the callback
		/// </summary>
		private CbtEventArgs GetWindowData (IntPtr wParam) {
			var handle = wParam;
			string className = User.GetClassName (handle);
			string title = User.GetWindowText(handle);
			const string DialogClassName = "#32770";
			// "#32770" is the window class of standard dialog boxes such as MessageBox, so only
			// those count as dialogs.
			bool isDialog = (className == DialogClassName);
			return new CbtEventArgs (handle, title, className, isDialog);
		}
	}
}
