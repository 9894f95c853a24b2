/*
 * Declares the COM base for lcdb objects: an int objectType and an Owner returned as an IDispatch
 * object, both read-only. Derived interfaces repeat both at the same DispIds.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x10c0), Guid("D0EC97D5-1746-11D5-8346-00E02932A7B8")]
    public interface IZDG_LcdbObject
    {
        [DispId(0x60020000)]
        int objectType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }
        [DispId(0x60020001)]
        object Owner { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
