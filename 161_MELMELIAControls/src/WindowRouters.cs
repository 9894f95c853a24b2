using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Listens on a native child window (found by its window class under an ancestor control) and
    /// hands some of its input on to that ancestor, for embedded engines that keep input to
    /// themselves.
    /// </summary>
    public abstract class WindowRouter : NativeWindow
    {
        protected Control m_ancestorControl;

        /// <summary>Window class of the child window to listen on.</summary>
        protected abstract string WindowClass { get; }

        public bool IsInstalled => Handle != IntPtr.Zero;

        /// <summary>Listens on the first child window of the class under the ancestor; does nothing if there is none yet.</summary>
        public void Install(nint ancestorHwnd)
        {
            Uninstall();
            m_ancestorControl = Control.FromHandle(ancestorHwnd);

            // Native child windows of embedded engines exist on Windows only.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            IntPtr found = IntPtr.Zero;
            User.EnumChildWindows(ancestorHwnd, (hwnd, _) =>
            {
                if (User.GetClassName(hwnd) == WindowClass)
                {
                    found = hwnd;
                    return false;
                }
                return true;
            }, IntPtr.Zero);

            if (found != IntPtr.Zero)
            {
                AssignHandle(found);
            }
        }

        public void Uninstall()
        {
            if (Handle != IntPtr.Zero)
            {
                ReleaseHandle();
            }
        }
    }

    /// <summary>Passes key presses and context-menu requests of the child window on to the ancestor.</summary>
    public abstract class KeyboardRouter : WindowRouter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_CONTEXTMENU = 0x007B;

        /// <summary>The menu to show for a context-menu request: the ancestor's own menu.</summary>
        protected virtual ContextMenuStrip ContextMenuStrip => m_ancestorControl?.ContextMenuStrip;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                case WM_KEYUP:
                case WM_SYSKEYDOWN:
                case WM_SYSKEYUP:
                    if (m_ancestorControl != null && !m_ancestorControl.IsDisposed)
                    {
                        User.SendMessage(m_ancestorControl.Handle, (WindowsMessage)m.Msg, m.WParam, m.LParam);
                    }
                    break;

                case WM_CONTEXTMENU:
                    var menu = ContextMenuStrip;
                    if (menu != null)
                    {
                        menu.Show(Cursor.Position);
                        return;
                    }
                    break;
            }

            base.WndProc(ref m);
        }
    }

    /// <summary>Reports mouse-wheel turns over the child window as <see cref="MouseWheel"/> (the wheel delta).</summary>
    public abstract class MouseRouter : WindowRouter
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        public event EventHandler<int> MouseWheel;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL)
            {
                MouseWheel?.Invoke(this, (short)((long)m.WParam >> 16));
            }

            base.WndProc(ref m);
        }
    }
}
