/*
 * Describes a zone object through a read-only COM dual interface derived from IZDG_Object, each
 * getter forwarded by the runtime to the native object. Besides the shared identity members it
 * reports a draw flag, a color, an origin, an integer pitch per axis, start characters per axis as
 * strings, and an offset mode with integer offsets.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE;

[ComImport]
[Guid("23E7C93D-0FBB-4B36-A0AC-DAAE53C99BB3")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IZDG_Zone : IZDG_Object
{
    /// <summary>
    /// ObjectId, objectType and Owner repeat the IZDG_Object members at the start because the
    /// imported interface lays out its vtable only from its own declarations; they must stay first
    /// and in this order.
    /// </summary>
    [DispId(1610743808)]
    IZDG_ObjectId ObjectId {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743808)]get;}

    [DispId(1610743809)]
    [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
    ZDG_OBJECT_TYPE objectType {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610743809)][return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]get;}

    [DispId(1610743810)]
    IZDG_Object Owner {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743810)]get;}

    [DispId(1610809344)]
    bool DrawFlag {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809344)]get;}

    [DispId(1610809345)]
    int Color {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809345)]get;}

    /// <summary>
    /// Origin returns a ZDG_ZONE_ORIGIN value; the alias attribute only records the type-library
    /// name.
    /// </summary>
    [DispId(1610809346)]
    [ComAliasName("Lordalia.DE.ZDG_ZONE_ORIGIN")]
    ZDG_ZONE_ORIGIN Origin {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809346)][return: ComAliasName("Lordalia.DE.ZDG_ZONE_ORIGIN")]get;}

    [DispId(1610809347)]
    int PitchX {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809347)]get;}

    [DispId(1610809348)]
    int PitchY {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809348)]get;}

    /// <summary>
    /// StartCharX and StartCharY are BSTRs converted to managed strings, unlike the integer pitch
    /// and offset values beside them.
    /// </summary>
    [DispId(1610809349)]
    string StartCharX {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809349)]get;}

    [DispId(1610809350)]
    string StartCharY {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809350)]get;}

    /// <summary>
    /// OffsetMode, OffsetX and OffsetY are separate getters, so a caller needing the mode and both
    /// offsets makes three calls to the native object.
    /// </summary>
    [DispId(1610809351)]
    [ComAliasName("Lordalia.DE.ZDG_ZONE_OFFSET_MODE")]
    ZDG_ZONE_OFFSET_MODE OffsetMode {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809351)][return: ComAliasName("Lordalia.DE.ZDG_ZONE_OFFSET_MODE")]get;}

    [DispId(1610809352)]
    int OffsetX {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809352)]get;}

    [DispId(1610809353)]
    int OffsetY {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(1610809353)]get;}
}
