/*
 * Shows a modal dialog through a caller-supplied function while a CBT hook records the handle of
 * the first dialog window created, so that Abort can destroy that window. After an abort, Show
 * returns DialogResult.None instead of the dialog's result.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Win32;
using static MELMELIA.Win32.User;
using static MELMELIA.Win32.HookCode;

namespace MELMELIA.WinForms {
    public class AbortableMessageBox {
        private IntPtr m_hwnd;
        private bool m_aborted;

        public DialogResult Show(Func<DialogResult> displayer) {
            using (var cbtHook = new CbtHook()) {
                cbtHook.WindowCreated += WindowCreated;
                cbtHook.WindowDestroyed += WindowDestroyed;

                cbtHook.Install();

                m_aborted = false;

                var result = displayer();

                return m_aborted ? DialogResult.None : result;
            }
        }

        public void Abort() {
            m_aborted = true;
            if (m_hwnd != IntPtr.Zero) {
                DestroyWindow(m_hwnd);
            }
        }

        private void WindowCreated(object sender, CbtEventArgs e) {

            // Only the first dialog is captured, and WindowDestroyed clears the handle so a later
            // dialog can be captured.
            if (e.IsDialogWindow && m_hwnd == IntPtr.Zero) {
                m_hwnd = (IntPtr)e.Handle;
            }
        }
        private void WindowDestroyed(object sender, CbtEventArgs e) {
            if ((IntPtr)e.Handle == m_hwnd) {
                m_hwnd = IntPtr.Zero;
            }
        }
    }
}
