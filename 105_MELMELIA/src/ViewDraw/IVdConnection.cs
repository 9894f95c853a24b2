/*
 * Declares a COM interface with read-only CompPin and Net properties. Code can step from a
 * connection to its net, or to its pin and then to that pin's component.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("1446F3C0-2169-11D0-91A7-7A9695000000")]
    public interface IVdConnection
    {
        [DispId(4)]
        IVdCmpPin CompPin { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        IVdNet Net { [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    }
}
