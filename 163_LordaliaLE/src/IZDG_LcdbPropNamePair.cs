/*
 * Declares a read-only COM pair of property names, SourcePropName and TargetPropName, both
 * returned as BSTR strings. The interface has no setters, so pairs can only be read here.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x10c0), Guid("37BEC021-831D-11D4-830A-00E02932A7B8"), ComImport]
    public interface IZDG_LcdbPropNamePair
    {
        [DispId(0x60020000)]
        string SourcePropName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        string TargetPropName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
