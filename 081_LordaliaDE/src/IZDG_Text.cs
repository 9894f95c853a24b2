/*
 * Describes a text figure as a COM dual interface whose members are getters or out-parameter
 * methods with no managed body, so each call is forwarded by the runtime to the native object
 * behind the reference. Early-bound calls go through the vtable in declaration order, while
 * late-bound callers use the DispId numbers instead. Geometry comes back as integers, strings as
 * BSTRs converted to managed strings, and related objects as further interface references.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE;

/// <summary>
/// ComImport makes the runtime treat this as an existing COM interface identified by the Guid; the
/// dual and dispatchable flags allow both vtable and IDispatch calls.
/// </summary>
[ComImport]
[Guid("0B096170-1892-4A14-AA4C-65C108855DE5")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IZDG_Text : IZDG_Figure
{
    /// <summary>
    /// The members inherited from IZDG_Figure are declared again first because an imported COM
    /// interface builds its vtable only from its own declarations; moving or dropping them would
    /// shift every later slot.
    /// </summary>
    [DispId(1610743808)]
    IZDG_ObjectId ObjectId {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743808)]get;}

    [DispId(1610743809)]
    [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
    ZDG_OBJECT_TYPE objectType {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743809)][return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]get;}

    /// <summary>
    /// The returned pointer is wrapped as an IZDG_Object interface reference.
    /// </summary>
    [DispId(1610743810)]
    IZDG_Object Owner {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743810)]get;}

    [DispId(1610809344)]
    bool DrawFlag {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809344)]get;}

    /// <summary>
    /// Boundary fills all four edges in one call, so the caller supplies a variable for each out
    /// argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610809345)]
    void Boundary(out int left, out int top, out int right, out int bottom);

    /// <summary>
    /// IndexerName exposes this indexer under the name Contains; C# callers write text[figure] and
    /// get a bool back for the figure passed in.
    /// </summary>
    [IndexerName("Contains")]
    [DispId(1610809346)]
    bool this[[In][MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809346)]get;}

    [DispId(1610874880)]
    int id {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874880)]get;}

    [DispId(1610874881)]
    int Color {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874881)]get;}

    [DispId(1610874882)]
    bool IsDefaultColor {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874882)]get;}

    [DispId(1610874883)]
    int Font {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874883)]get;}

    [DispId(1610874884)]
    bool IsDefaultFont {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874884)]get;}

    [DispId(1610874885)]
    int CharWidth {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874885)]get;}

    [DispId(1610874886)]
    int CharHeight {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874886)]get;}

    [DispId(1610874887)]
    int CharSpace {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874887)]get;}

    [DispId(1610874888)]
    int LineSpace {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874888)]get;}

    [DispId(1610874889)]
    int StrokeWidth {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874889)]get;}

    /// <summary>
    /// ComAliasName records the type-library alias of the enum and does not change how the value is
    /// marshaled.
    /// </summary>
    [DispId(1610874890)]
    [ComAliasName("Lordalia.DE.ZDG_TEXT_JUSTIFY")]
    ZDG_TEXT_JUSTIFY Justify {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874890)][return: ComAliasName("Lordalia.DE.ZDG_TEXT_JUSTIFY")]get;}

    [DispId(1610874891)]
    double Angle {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874891)]get;}

    /// <summary>
    /// Position and CenterPoint return a coordinate pair through out parameters in one call, while
    /// PositionX, PositionY, CenterPointX and CenterPointY further down read each coordinate
    /// through its own getter.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610874892)]
    void Position(out int x, out int y);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1610874893)]
    void CenterPoint(out int x, out int y);

    [DispId(1610874894)]
    int CharCount {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874894)]get;}

    [DispId(1610874895)]
    int LineCount {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874895)]get;}

    [DispId(1610874896)]
    int Width {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874896)]get;}

    [DispId(1610874897)]
    int Height {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874897)]get;}

    /// <summary>
    /// BStr marshaling makes the runtime convert the native string into a managed string for each
    /// of the three string getters.
    /// </summary>
    [DispId(1610874898)]
    string String {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610874898)]get;}

    [DispId(1610874899)]
    string IdString {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610874899)]get;}

    [DispId(1610874900)]
    string HierarchyIdString {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610874900)]get;}

    /// <summary>
    /// These four getters hold the last vtable slots, so adding members anywhere but after them
    /// would shift the slots of those below.
    /// </summary>
    [DispId(1610874901)]
    int PositionX {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874901)]get;}

    [DispId(1610874902)]
    int PositionY {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874902)]get;}

    [DispId(1610874903)]
    int CenterPointX {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874903)]get;}

    [DispId(1610874904)]
    int CenterPointY {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610874904)]get;}
}
