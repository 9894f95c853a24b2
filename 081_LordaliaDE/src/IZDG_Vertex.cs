/*
 * Read-only COM dual interface for a vertex, forwarding each getter to the native object: integer
 * x and y, a ZDG_VERTEX_TYPE, and arc data given as a direction, an integer radius and start and
 * end angles as doubles.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE;

/// <summary>
/// It has no base interface, so its own members take the first slots after the IDispatch methods,
/// starting with Type.
/// </summary>
[ComImport]
[Guid("71E21E6B-A02D-429B-92E0-2321CD4A5EAC")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IZDG_Vertex
{
    [DispId(1610743808)]
    [ComAliasName("Lordalia.DE.ZDG_VERTEX_TYPE")]
    ZDG_VERTEX_TYPE Type {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743808)][return: ComAliasName("Lordalia.DE.ZDG_VERTEX_TYPE")]get;}

    /// <summary>
    /// Direction uses ZDG_ARC_DIRECTION, where 0 is ZDG_ARC_CCW and 1 is ZDG_ARC_CW.
    /// </summary>
    [DispId(1610743809)]
    [ComAliasName("Lordalia.DE.ZDG_ARC_DIRECTION")]
    ZDG_ARC_DIRECTION Direction {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743809)][return: ComAliasName("Lordalia.DE.ZDG_ARC_DIRECTION")]get;}

    [DispId(1610743810)]
    int x {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743810)]get;}

    [DispId(1610743811)]
    int y {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743811)]get;}

    [DispId(1610743812)]
    int Radius {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743812)]get;}

    /// <summary>
    /// The angles are doubles while the position and Radius are integers, so arithmetic mixing them
    /// promotes the integers to double.
    /// </summary>
    [DispId(1610743813)]
    double StartAngle {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743813)]get;}

    [DispId(1610743814)]
    double EndAngle {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743814)]get;}
}
