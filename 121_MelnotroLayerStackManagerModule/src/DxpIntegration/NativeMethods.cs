/*
 * Exposes the Win32 SendMessageW function so managed code can send a message to a window handle
 * and get its result.
 */
using System;
using System.Runtime.InteropServices;
namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    /// <summary>
    /// Wrapper Class for unmanaged method
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
    }
}
