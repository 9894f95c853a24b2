/*
 * Declares a COM interface for a component pin with a read-write Number string and a read-only
 * link to its IVdComp.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AE72948C-9683-11CE-8246-00001B4D36B5")]
    public interface IVdCmpPin
    {
        [DispId(5)]
        string Number { [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Lets code step from a pin, such as one reached through IVdConnection.CompPin, to the
        /// component and its attributes.
        /// </summary>
        [DispId(15)]
        IVdComp Component { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    }
}
