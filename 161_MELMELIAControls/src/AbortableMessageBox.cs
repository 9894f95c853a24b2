/*
 * Shows a dialog through a caller-supplied delegate while a CBT hook records the first dialog
 * window created, so Abort can destroy that window and make Show return None.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    public class AbortableMessageBox
	{
		private IntPtr m_hwnd;
		private bool m_aborted;
		
		public DialogResult Show( Func<DialogResult> displayer )
		{
			using ( CbtHook hook = new CbtHook() )
			{
				hook.WindowCreated += WindowCreated;
				hook.WindowDestroyed += WindowDestroyed;
				hook.Install();

				m_aborted = false;
				DialogResult result = displayer.Invoke();
				// An aborted dialog reports None instead of whatever result the displayer returned
				// after its window was destroyed.
				return m_aborted ? DialogResult.None : result;
			}
		}
		
		public void Abort()
		{
			m_aborted = true;
			if ( m_hwnd != IntPtr.Zero )
			{
				User.DestroyWindow( m_hwnd );
			}
		}

		private void WindowCreated( object sender, CbtEventArgs e )
		{
			if ( e.IsDialogWindow && m_hwnd == IntPtr.Zero )
			{
				m_hwnd = e.Handle;
			}
		}

		private void WindowDestroyed( object sender, CbtEventArgs e )
		{
			if ( e.Handle == m_hwnd )
			{
				m_hwnd = IntPtr.Zero;
			}
		}
	}
}
