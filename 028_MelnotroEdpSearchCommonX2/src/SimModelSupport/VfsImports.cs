/*
 * Calls a VFS file-existence function exported by the host process's main module. The static
 * constructor looks up the export by name once, on first use of the class. FileExists then invokes
 * it through a stdcall delegate that marshals the path as a BSTR.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Melnotro.Dxp.Interfaces;

namespace Melnotro.Edp.Search.Common.X2.SimModelSupport
{
    public static class VfsImports
    {
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool FileExistsDelegate([MarshalAs(UnmanagedType.BStr)] string path);

        private static readonly ExternalMethod<FileExistsDelegate> FileExistsMethod;
        
        static VfsImports()
        {
            FileExistsMethod = Process.GetCurrentProcess().MainModule.GetProcedure<FileExistsDelegate>("VFSAPI_VFS_FileExists");
        }

        public static bool FileExists(string path)
        {
            return FileExistsMethod.Method(path);
        }

    }
}
