/*
 * Exposes a native window object through a COM dual interface: read-only Name and Caption strings,
 * Application and Parent as late-bound IDispatch objects, and a Visible flag that can be both read
 * and set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE;

/// <summary>
/// FNonExtensible tells late-bound callers that the IDispatch side offers only the members declared
/// here.
/// </summary>
[ComImport]
[Guid("8DEE7550-6F93-11D2-A7C4-00A0C96E4F98")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface IZDG_Window
{
    [DispId(1610743808)]
    string Name {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743808)]get;}

    [DispId(1610743809)]
    string Caption {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743809)]get;}

    /// <summary>
    /// Application and Parent come back as IDispatch typed as object, so callers reach their
    /// members by late binding or by casting to a known interface.
    /// </summary>
    [DispId(1610743810)]
    object Application {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743810)]get;}

    [DispId(1610743811)]
    object Parent {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743811)]get;}

    [DispId(1610743812)]
    bool Visible
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743812)]
        get;
        // The setter shares the getter's DispId, as a COM property put does, and is the only
        // writable member in this interface.
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610743812)]
        [param: In]
        set;
    }
}
