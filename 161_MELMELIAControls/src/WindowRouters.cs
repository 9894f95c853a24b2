using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// A <see cref="RouterBase"/> for the child windows of embedded engines, handing some of their
    /// input on to the ancestor control; such native windows exist on Windows only.
    /// </summary>
    public abstract class WindowRouter : RouterBase
    {
        public override void Install(IntPtr ancestorHwnd)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            base.Install(ancestorHwnd);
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
