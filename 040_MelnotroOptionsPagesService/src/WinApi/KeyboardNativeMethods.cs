/*
 * Exposes the Win32 GetKeyState call and the virtual-key codes for Shift, left Shift and right
 * Shift; a negative result means the key is down.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Melnotro.OptionsPages.Service.WinApi
{
    internal static class KeyboardNativeMethods
    {
        public const byte VK_SHIFT = 0x10;
        public const byte VK_LSHIFT = 0xA0;
        public const byte VK_RSHIFT = 0xA1;

        [DllImport("user32.dll", EntryPoint = "GetKeyState", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern short GetKeyState(int vKey);
    }
}
