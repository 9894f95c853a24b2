/*
 * Declares a native COM launcher whose two Launch methods each return an IZDG_LibApplication, so
 * this is one way to obtain that interface. Its argument methods have the same names and
 * signatures as the pair on IZDG_LibApplication, but they bind to this interface's own vtable
 * slots and DispIds.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    [GuidAttribute("107289C1-279A-11D4-82F2-00E02932A7B8")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LibLauncher
    {
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetCmdLineArg();

        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddCmdLineArg([In, MarshalAs(UnmanagedType.BStr)] string bstrArg);

        [DispId(1610743810)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LibApplication LaunchSymbolEditor();

        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LibApplication LaunchLibraryEditor();
    }
}
