using System;

namespace MELMELIA.Win32
{
    /// <summary>The commands of WM_APPCOMMAND (browser keys and mouse buttons).</summary>
    public static class AppCommand
    {
        public const int BrowserBackward = 1;
        public const int BrowserForward = 2;

        private const int DeviceMask = 0xF000;

        /// <summary>The command in the high word of the message's LParam, without the device bits.</summary>
        public static int FromLParam(IntPtr lParam)
        {
            return (int)(((long)lParam >> 16) & 0xFFFF) & ~DeviceMask;
        }
    }

    /// <summary>Messages the MELMELIA applications send to each other's windows.</summary>
    public static class AppWindowMessages
    {
        private const int WmApp = 0x8000;

        /// <summary>Asks a help window for the address of its page; LParam is the pipe handle to write it to.</summary>
        public const int GetCurrentPage = WmApp + 1;
    }
}
