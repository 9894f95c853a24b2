/*
 * Declares a COM interface for a block that exposes only its Attributes collection, returned as an
 * IVdObjs list.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AE729484-9683-11CE-8246-00001B4D36B5")]
    public interface IVdBlock
    {
        [DispId(1)]
        IVdObjs Attributes { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    }
}
