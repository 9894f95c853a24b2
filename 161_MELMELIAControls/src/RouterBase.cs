/*
 * Attaches this NativeWindow to the first window of class WindowClass found among ancestorHwnd's
 * child windows, so a subclass can handle that window's messages, and records the ancestor Control
 * alongside it; Uninstall detaches and clears that record.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Base class for routers which install themselves between a specific window and its parent
    /// </summary>
    public abstract class RouterBase : NativeWindow
    {
        protected abstract string WindowClass { get; }

        protected Control m_ancestorControl;
        protected IntPtr m_ancestorControlHandle;

        public virtual void Install(IntPtr ancestorHwnd)
        {
            // When nothing matches and nothing is attached, hwnd and Handle are both zero, so the
            // early return below also covers that case.
            IntPtr hwnd = FindWindowOfClass(WindowClass, ancestorHwnd);

            if (hwnd == Handle)
            {
                // Already installed
                return;
            }

            // Any previous window is released before another is assigned, so a router is attached
            // to at most one window.
            Uninstall();

            if (hwnd != IntPtr.Zero)
            {
                Control ancestor = Control.FromHandle(ancestorHwnd);
                IntPtr ancestorControlHandle = ancestorHwnd;

                // Attaches only when the ancestor handle belongs to a WinForms Control.
                if (ancestor != null && ancestorControlHandle != IntPtr.Zero)
                {
                    m_ancestorControl = ancestor;
                    m_ancestorControlHandle = ancestorControlHandle;
                    AssignHandle(hwnd);
                }
            }
        }

        public virtual void Uninstall()
        {
            ReleaseHandle();
            m_ancestorControl = null;
            m_ancestorControlHandle = IntPtr.Zero;
        }

        private static IntPtr FindWindowOfClass(string windowClass, IntPtr startingHwnd)
        {
            IntPtr foundHwnd = IntPtr.Zero;

            User.EnumChildWindows(startingHwnd, (hwnd, _) =>
            {
                if (User.GetClassName(hwnd) == windowClass)
                {
                    foundHwnd = hwnd;
                    // Returning false stops the enumeration at the first match.
                    return false;
                }

                return true;
            }, IntPtr.Zero);

            return foundHwnd;
        }
    }
}
