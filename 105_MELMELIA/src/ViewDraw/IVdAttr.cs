/*
 * Declares a COM interface for an attribute with a read-only Name and a read-write EitherValue.
 * Both cross to the COM object as BSTR strings, and the runtime routes each call straight to that
 * object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AE729482-9683-11CE-8246-00001B4D36B5")]
    public interface IVdAttr
    {
        [DispId(3)]
        string Name { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The getter and the setter share DispId 24, which must match the dispatch number in the
        /// COM type.
        /// </summary>
        [DispId(24)]
        string EitherValue { [DispId(24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [DispId(24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

    }
}
