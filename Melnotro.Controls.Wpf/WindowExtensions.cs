using System;
using System.Windows.Interop;

namespace Melnotro.Controls.Wpf
{
    public static class WindowExtensions
    {
        /// <summary>The native handle of the window (zero for none or one not shown yet).</summary>
        public static IntPtr GetWindowHandle(this System.Windows.Window window)
        {
            return window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
        }
    }
}
