/*
 * Declares a generic COM collection with a Count and an Item accessor. Item returns an IDispatch
 * object, so callers must cast it to the ViewDraw interface they expect.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("BD2EDF77-7E28-11CE-822D-00001B4D36B7")]
    public interface IVdObjs
    {
        [DispId(1)]
        int Count { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object Item([In] int Index);
    }
}
