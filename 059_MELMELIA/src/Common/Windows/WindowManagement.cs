using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Common.Windows
{
    /// <summary>
    /// Extension methods that save a form's placement and restore it later, moving tool windows
    /// back onto a monitor when the saved spot is off screen.
    /// </summary>
    public static class WindowManagement
    {
        /// <summary>
        /// Asks MonitorFromRect for the monitor nearest the rectangle, so a handle comes back even
        /// when the rectangle is on no monitor.
        /// </summary>
        const uint MONITOR_DEFAULTTONEAREST = 2U;

        /// <summary>
        /// Save the window position, depending on the state of the form (maximized, normal, minimized etc) save the window position in the relevant way
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static SaveWindowSettings SaveWindowPosition(this Form form)
        {
            //If the form has already been disposed leave
            if (form.IsDisposed) return SaveWindowSettings.Empty;

            // GetWindowPlacement gives the normal (restored) bounds even while the form is
            // maximized or minimized, so those bounds survive a maximize.
            WindowPlacement windowPlacement;
            User.GetWindowPlacement(form.Handle, out windowPlacement);

            SaveWindowSettings result = new SaveWindowSettings(windowPlacement);
            // A minimized state is saved as Normal so the window does not come back hidden in the
            // taskbar on the next restore.
            if (result.State == FormWindowState.Minimized)
                result.State = FormWindowState.Normal;

            return result;
        }

        /// <summary>
        /// Restore the window position in a manner compatible with the state of the form
        /// </summary>
        /// <param name="form"></param>
        /// <param name="settings"></param>
        public static void RestoreWindowPosition(this Form form, SaveWindowSettings settings)
        {
            // The placement is built from the saved settings before any branch, so tool windows
            // and other windows start from the same saved bounds.
            WindowPlacement placement = settings.ToWindowPlacement();

            // If the form is a tool window apply special rules
            if (form.FormBorderStyle == FormBorderStyle.FixedToolWindow || form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                // Tool windows skip SetWindowPlacement and the maximize step, and keep their
                // current bounds unless the saved ones fall off every monitor.
                RestoreToolWindowPosition(form, placement);
                return;
            }

            //Set it to restore normal state (not maximized or minimized)
            placement.ShowCmd = ShowWindowCommand.Normal;
            // Placement is always applied in the normal state first, so the normal bounds are set
            // before any maximize.
            User.SetWindowPlacement(form.Handle, ref placement);

            //check to see if the form should be maximized
            if (settings.State == FormWindowState.Maximized)
            {
                // Maximizing after the normal bounds are set lets the window un-maximize to the
                // saved size and position.
                form.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Moves the form only when its saved normal rectangle does not touch the nearest monitor;
        /// otherwise the form's bounds are left unchanged.
        /// </summary>
        static void RestoreToolWindowPosition(this Form form, WindowPlacement placement)
        {
            Rect normalPosition = placement.NormalPosition;

            // Check that the saved window position is on a monitor
            var monitor = User.MonitorFromRect(ref normalPosition, MONITOR_DEFAULTTONEAREST);
            var monitorInfo = new MonitorInfo();
            // cbSize must hold the struct size before the call, or GetMonitorInfo does not fill
            // the struct.
            monitorInfo.cbSize = Marshal.SizeOf(typeof(MonitorInfo));
            bool success = User.GetMonitorInfo(monitor, ref monitorInfo);
            // If the monitor query fails, the form is left where it is.
            if (success)
            {
                // Shift window to be at least partailly visible on the relevant monitor
                if (!RectanglesIntersect(normalPosition, monitorInfo.rcMonitor))
                {
                    normalPosition = PlaceOnScreen(monitorInfo.rcMonitor, normalPosition);
                    // Converts the edge-based Rect to the position-and-size form Bounds expects,
                    // e.g. Left 100, Right 400 gives width 300.
                    form.Bounds = new Rectangle(normalPosition.Left,
                                                normalPosition.Top,
                                                normalPosition.Right - normalPosition.Left,
                                                normalPosition.Bottom - normalPosition.Top);
                }
            }
        }

        /// <summary>
        /// Do the rectangles a and b intersect?
        /// </summary>
        static bool RectanglesIntersect(Rect a, Rect b)
        {
            // Check for non-overlapping on x axis
            if (a.Left > b.Right || a.Right < b.Left)
                return false;

            // Now check for non-overlapping on the y axis
            if (a.Top > b.Bottom || a.Bottom < b.Top)
                return false;

            // Edges that only touch count as intersecting because the tests use strict
            // comparisons.
            return true;
        }

        /// <summary>
        /// Move windowRect so that it fits on the monitorRect.
        /// </summary>
        static Rect PlaceOnScreen(Rect monitorRect, Rect windowRect)
        {
            // The monitor width and height cap the window size when it is moved, so a window
            // larger than the monitor fits inside it after the move.
            int monitorWidth = monitorRect.Right - monitorRect.Left;
            int monitorHeight = monitorRect.Bottom - monitorRect.Top;
            // Move windowRect towards monitorRect on the x axis
            if (windowRect.Right < monitorRect.Left)
            {
                // A window wholly left of the monitor is aligned to its left edge, e.g. a 500-wide
                // window and a 400-wide monitor at 0 give Left 0, Right 400.
                int windowWidth = windowRect.Right - windowRect.Left;
                if (windowWidth > monitorWidth)
                    windowWidth = monitorWidth;
                windowRect.Left = monitorRect.Left;
                windowRect.Right = windowRect.Left + windowWidth;
            }
            else if (windowRect.Left > monitorRect.Right)
            {
                // A window wholly right of the monitor is aligned to its right edge, and its width
                // is capped in the same way.
                int windowWidth = windowRect.Right - windowRect.Left;
                if (windowWidth > monitorWidth)
                    windowWidth = monitorWidth;
                windowRect.Right = monitorRect.Right;
                windowRect.Left = windowRect.Right - windowWidth;
            }

            // Move windowRect towards monitorRect on the y axis
            if (windowRect.Bottom < monitorRect.Top)
            {
                // A window wholly above the monitor is aligned to its top edge, and its height is
                // capped at the monitor height.
                int windowHeight = windowRect.Bottom - windowRect.Top;
                if (windowHeight > monitorHeight)
                    windowHeight = monitorHeight;
                windowRect.Top = monitorRect.Top;
                windowRect.Bottom = windowRect.Top + windowHeight;
            }
            else if (windowRect.Top > monitorRect.Bottom)
            {
                // A window wholly below the monitor is aligned to its bottom edge.
                int windowHeight = windowRect.Bottom - windowRect.Top;
                if (windowHeight > monitorHeight)
                    windowHeight = monitorHeight;
                windowRect.Bottom = monitorRect.Bottom;
                windowRect.Top = windowRect.Bottom - windowHeight;
            }

            // An axis where the window already overlaps the monitor is left unchanged, so only the
            // axes that are out of range move.
            return windowRect;
        }
    }
}
