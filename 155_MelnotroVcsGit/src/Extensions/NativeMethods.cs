/*
 * Declares Win32 interop for asking the shell about a file through SHGetFileInfo and for releasing
 * an icon handle with DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Vcs.Git.Extensions
{
    public static class NativeMethods
    {
        private const int MaxPath = 260;

        /// <summary>
        /// Field order and the fixed string sizes set the memory layout the native call fills in;
        /// only the icon handle is readable by callers.
        /// </summary>
        public struct Shfileinfo
        {
            private const int Namesize = 80;
            public readonly IntPtr hIcon;
            private readonly int iIcon;
            private readonly uint dwAttributes;

            /// <summary>
            /// MaxPath is the classic Windows path length limit of 260 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxPath)]
            private readonly string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Namesize)]
            private readonly string szTypeName;
        }

        [DllImport("Shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref Shfileinfo psfi,
            uint cbFileInfo, uint uFlags);

        [DllImport("User32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
