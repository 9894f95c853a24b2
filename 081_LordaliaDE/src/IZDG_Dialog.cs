/*
 * Declares the COM interop interface for a dialog. It exposes its name, caption, application,
 * parent and visibility. Because it is a COM import interface, these must be declared in vtable
 * order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("A0D6ABC3-B0F1-11D3-A787-00A0C96E4F98")]
    [TypeLibType(4288)]
    [ComImport]
    public interface IZDG_Dialog : IZDG_Window
    {
        string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743808)] get; }
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743809)] get; }
        object Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743810)] get; }
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743811)] get; }
        /// <summary>
        /// Visible is the only writable member; its getter and setter share DispId 1610743812, so
        /// both reach the same COM property.
        /// </summary>
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743812)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743812)][param: In] set; }
    }
}
