/*
 * Declares a native DeleteObject call that takes a handle and returns an int. The DLL is loaded on
 * first call, and a DllNotFoundException is raised if it cannot be found.
 */
namespace Melnotro.Sch.DataModel.Utils
{
    using System.Runtime.InteropServices;

    public static class WinApi
    {
        [DllImport("WINGDI32.dll", EntryPoint = "DeleteObject")]
        public static extern int DeleteObject(System.IntPtr objectHandle);
    }
}
