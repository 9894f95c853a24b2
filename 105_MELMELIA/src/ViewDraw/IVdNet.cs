/*
 * Declares a COM interface for a net with a read-only Id, a read-write LineStyle and Width, and
 * methods for its connections, its GetSignals list and its colour. IStringList and IColor come
 * from DesignerPluginsCommon, so this file needs that reference to build.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DesignerPluginsCommon;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AE729492-9683-11CE-8246-00001B4D36B5")]
    public interface IVdNet
    {
        [DispId(4)]
        VdLineStyle LineStyle { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [param: In] [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(6)]
        int Id { [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// PinNameFilter is marshalled as a VARIANT and may be omitted. C# then passes
        /// Type.Missing, which COM receives as an absent optional argument.
        /// </summary>
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IVdObjs Connections([In][Optional][MarshalAs(UnmanagedType.Struct)] object PinNameFilter);

        [DispId(27)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IStringList GetSignals();

        /// <summary>
        /// SetObjectColor and GetObjectColor use DispIds 29 and 30. Colours cross to COM as IColor
        /// interface pointers, not as plain values.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetObjectColor([In][MarshalAs(UnmanagedType.Interface)] IColor newColor);


        [DispId(30)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IColor GetObjectColor();

        [DispId(34)]
        int Width { [DispId(34), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [param: In] [DispId(34), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }
}
