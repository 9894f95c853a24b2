/*
 * Win32 interop: a RECT laid out like the native struct, and an import of user32's GetUpdateRect.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Sch.Core.Interactive
{
    internal static class SysOps
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int Width => Right - Left;
            public int Height => Bottom - Top;
        }

        [DllImport("user32.dll")]
        internal static extern bool GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);
    }
}
