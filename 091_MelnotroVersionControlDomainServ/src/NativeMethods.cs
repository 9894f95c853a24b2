/*
 * Declares the native entry points used by version control. It covers a delegate shape for an
 * unmanaged provider factory, module handle lookup and release, and shell file info with its
 * matching struct. It also covers icon destruction and a text comparison call into a separate
 * native library.
 */
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices
{
    public static class NativeMethods
    {
        /// <summary>
        /// Matches an exported StdCall factory that returns an int status and hands back the
        /// provider through its out parameter.
        /// </summary>
        [UnmanagedFunctionPointer (CallingConvention.StdCall)]
        public delegate int ProviderFactory(out IVcsProvider provider);

        /// <summary>
        /// With CharSet.Auto, the Unicode variant is used on current Windows.
        /// </summary>
        [DllImport (@"kernel32.dll", EntryPoint = "GetModuleHandle", CharSet = CharSet.Auto)]
        public static extern System.IntPtr GetModuleHandle(string lpModuleName);

        [DllImport(@"kernel32.dll", EntryPoint=@"FreeLibrary")]
        public static extern bool FreeLibrary(System.IntPtr hModule);

        /// <summary>
        /// Writes into psfi, so cbFileInfo must be the marshaled size of Shfileinfo. Any icon
        /// handle it returns must later be released with DestroyIcon.
        /// </summary>
        [DllImport(@"Shell32.dll", EntryPoint=@"SHGetFileInfo")]
        public static extern System.IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref Shfileinfo psfi, uint cbFileInfo, uint uFlags);

        [DllImport(@"User32.dll", EntryPoint = @"DestroyIcon")]
        public static extern int DestroyIcon(System.IntPtr hIcon);

        /// <summary>
        /// Layout must match the native structure field by field, since SHGetFileInfo writes into
        /// it; 260 and 80 are the character sizes of its two text buffers.
        /// </summary>
        public struct Shfileinfo
        {
            const int Namesize = 80;
            
            public readonly System.IntPtr hIcon;
            readonly int iIcon;
            readonly uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            readonly string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Namesize)]
            readonly string szTypeName;
        }

        const int MaxPath = 256;

        /// <summary>
        /// The client goes over as a COM interface and both file names as BSTRs.
        /// </summary>
        [DllImport("TextDiff.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void TextCompare(
            [MarshalAs(UnmanagedType.Interface)] IClient client,
            [MarshalAs(UnmanagedType.BStr)] string fileName1,
            [MarshalAs(UnmanagedType.BStr)] string fileName2);
    }
}
