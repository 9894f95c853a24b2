/*
 * Declares a COM interface for a component. It exposes its Attributes and SymbolBlock, a
 * read-write Refdes, and methods to add attributes, find attributes and list connections.
 * Collections come back as IVdObjs, whose items must be cast before use, while AddAttribute and
 * FindAttribute return an IVdAttr directly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AE72948A-9683-11CE-8246-00001B4D36B5")]
    public interface IVdComp
    {
        [DispId(1)]
        IVdObjs Attributes {[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8)]
        string Refdes { [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(11)]
        IVdBlock SymbolBlock { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Takes the attribute text, an X and Y position, and a VdVisibilityFlag, which crosses to
        /// COM as its integer value.
        /// </summary>
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IVdAttr AddAttribute([In][MarshalAs(UnmanagedType.BStr)] string String, [In] int X, [In] int Y, [In] VdVisibilityFlag Visibility);

        /// <summary>
        /// Unlike IVdNet.Connections, this method takes no filter argument and returns its list as
        /// IVdObjs.
        /// </summary>
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IVdObjs GetConnections();

        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IVdAttr FindAttribute([In][MarshalAs(UnmanagedType.BStr)] string AttributeString);
    }
}
