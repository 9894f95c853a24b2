using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Utilities for loading and unloading window placement data so State can be restored
	/// </summary>
	public static class WindowManagement {
		/// <summary>
		/// Returns data on the position of a window
		/// </summary>
		public static SaveWindowSettings SaveWindowPosition (this Form form) {
			// The window may have been destroyed before we finished restoring the position this run.
			if (form.IsDisposed) {
				// Returns Empty instead of reading a handle from a form that has already been
				// disposed.
				return SaveWindowSettings.Empty;
			}

			// The placement's normal position holds the restored bounds even when the window is
			// maximized or minimized. Reading Handle creates the handle if needed.
			User.GetWindowPlacement (form.Handle, out WindowPlacement placement);
			return new SaveWindowSettings(placement);
		}

		/// <summary>
		/// Restores a window to the position and state from the given <see cref="SaveWindowSettings"/>
		/// </summary>
		public static void RestoreWindowPosition (this Form form, SaveWindowSettings settings) {
			WindowPlacement placement = settings.ToWindowPlacement ();
			RestorePosition (form, placement);
			// Bounds are applied first so the saved normal size is the one used after leaving
			// maximized.
			if (settings.State == FormWindowState.Maximized) {
				form.WindowState = FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// We tell windows to restore the window to it's original place, but if that monitor is now unavailable, we try
		/// to move it to the nearest monitor to it.
		/// </summary>
		/// <param name="form">The form to restore</param>
		/// <param name="placement">The placement information for the form.</param>
		private static void RestorePosition (this Form form, WindowPlacement placement) {
			var rect = placement.NormalPosition;

			// Find the monitor nearest to the window
			var monitor = User.MonitorFromRect (ref rect, MONITOR_DEFAULTTONEAREST);
			// cbSize must be set to the structure size before GetMonitorInfo is called.
			var info = new MonitorInfo { cbSize = Marshal.SizeOf (typeof (MonitorInfo)) };
			bool foundMonitor = User.GetMonitorInfo (monitor, ref info);

			// A window that is partly visible is left alone. If the monitor lookup fails, the
			// saved bounds are used unchanged.
			if (foundMonitor && !RectanglesIntersect (rect, info.rcMonitor)) {
				rect = PlaceOnScreen (info.rcMonitor, rect);
			}

			form.Bounds = new Rectangle (rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
		}

		/// <summary>
		/// Determines whether two rectangles intersect or not
		/// </summary>
		/// <param name="a">First rectangle to check</param>
		/// <param name="b">Second rectangle to check</param>
		/// <returns>true if rectangles intersect, false otherwise</returns>
		private static bool RectanglesIntersect (Rect a, Rect b) {
			// Comparisons are inclusive, so rectangles that only touch at an edge count as
			// intersecting.
			if (a.Left > b.Right || a.Right < b.Left) {
				return false;
			}

			if (a.Top > b.Bottom || a.Bottom < b.Top) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Moves a rectangle onto the specified monitor, doing nothing if it's already mostly on it.
		/// </summary>
		/// <param name="monitorRect">The monitor to check and if necessary move to</param>
		/// <param name="windowRect">The rect for the window</param>
		/// <returns>The moved rectangle</returns>
		private static Rect PlaceOnScreen (Rect monitorRect, Rect windowRect) {
			// Bound it based on monitorRect size if necessary
			int monitorWidth = monitorRect.Right - monitorRect.Left;
			int monitorHeight = monitorRect.Bottom - monitorRect.Top;

			// Only an axis that lies fully off the monitor is moved, and the size is capped to the
			// monitor. Example: monitor 0..1920, window -2500..-1700 becomes 0..800.
			if (windowRect.Right < monitorRect.Left) {
				int width = windowRect.Right - windowRect.Left;
				if (width > monitorWidth) {
					width = monitorWidth;
				}

				windowRect.Left = monitorRect.Left;
				windowRect.Right = windowRect.Left + width;
			} else if (windowRect.Left > monitorRect.Right) {
				int width = windowRect.Right - windowRect.Left;
				if (width > monitorWidth) {
					width = monitorWidth;
				}

				windowRect.Right = monitorRect.Right;
				windowRect.Left = windowRect.Right - width;
			}

			if (windowRect.Bottom < monitorRect.Top) {
				int height = windowRect.Bottom - windowRect.Top;
				if (height > monitorHeight) {
					height = monitorHeight;
				}

				windowRect.Top = monitorRect.Top;
				windowRect.Bottom = windowRect.Top + height;
			} else if (windowRect.Top > monitorRect.Bottom) {
				int height = windowRect.Bottom - windowRect.Top;
				if (height > monitorHeight) {
					height = monitorHeight;
				}

				windowRect.Bottom = monitorRect.Bottom;
				windowRect.Top = windowRect.Bottom - height;
			}

			return windowRect;
		}

		/// <summary>
		/// Used in MonitorFromRect to explain what to do if there's no monitor directly on top of the window
		/// </summary>
		private const uint MONITOR_DEFAULTTONEAREST = 2;
	}
}
