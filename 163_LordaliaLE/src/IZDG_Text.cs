/*
 * Declares the .NET view of a COM dual interface for a text figure, so .NET code can read the
 * object's identity, owner, bounds and text layout from the COM server. Every member is a getter
 * or a method with out parameters and no managed body, and the runtime forwards each call to the
 * COM object the interface was obtained from. The members fall into three groups by DispId prefix:
 * 0x6002 for identity and owner, 0x6003 for drawing state, bounds and containment, and 0x6004 for
 * the text's own attributes.
 */
namespace Lordalia.LE {
#pragma warning disable 1573, 1591
#region IZDG_Text
/// <summary>
/// ComImport marks the interface as defined in COM, and the Guid is the interface identifier the
/// runtime asks the COM object for when a cast is made. If the object does not answer to this exact
/// value, the cast throws InvalidCastException.
/// </summary>
[System.Runtime.InteropServices.ComImport()]
[System.Runtime.InteropServices.Guid("0B096170-1892-4A14-AA4C-65C108855DE5")]
[System.Runtime.InteropServices.TypeLibType((short)4160)]
public interface IZDG_Text : Lordalia.LE.IZDG_Figure /* dual interface */ {
    /// <summary>
    /// ObjectId, objectType and Owner repeat members of the inherited interfaces because a
    /// ComImport interface takes its vtable only from its own declarations, in source order.
    /// Removing or reordering any member here shifts every later slot, and calls then land on the
    /// wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60020000)]
    Lordalia.LE.IZDG_ObjectId ObjectId {
        // MarshalAs Interface wraps the returned native pointer in a runtime callable wrapper
        // typed as IZDG_ObjectId.
        [System.Runtime.InteropServices.DispId(0x60020000)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// ComAliasName keeps the type-library name of the enum. The value arrives as its underlying
    /// integer and is cast to ZDG_OBJECT_TYPE without a range check, so an unlisted number comes
    /// through as an unnamed enum value.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60020001)]
    [System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")]
    Lordalia.LE.ZDG_OBJECT_TYPE objectType {
        [System.Runtime.InteropServices.DispId(0x60020001)]
        [return: System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60020002)]
    Lordalia.LE.IZDG_Object Owner {
        [System.Runtime.InteropServices.DispId(0x60020002)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// The 0x6003 group starts here. DrawFlag has only a getter, so the flag cannot be changed
    /// through this interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60030000)]
    System.Boolean DrawFlag {
        [System.Runtime.InteropServices.DispId(0x60030000)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Boundary returns all four edges through out parameters in one call, so a caller supplies
    /// four variables, for example text.Boundary(out int l, out int t, out int r, out int b).
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60030001)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    void Boundary(
        [System.Runtime.InteropServices.Out()] out System.Int32 left,
        [System.Runtime.InteropServices.Out()] out System.Int32 top,
        [System.Runtime.InteropServices.Out()] out System.Int32 right,
        [System.Runtime.InteropServices.Out()] out System.Int32 bottom);
    /// <summary>
    /// IndexerName gives this indexer the metadata name Contains. C# callers write text[figure] and
    /// get a Boolean, while languages without indexers call get_Contains(figure). pFigure is passed
    /// In as an interface pointer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Contains")]
    [System.Runtime.InteropServices.DispId(0x60030002)]
    System.Boolean this[
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_Figure pFigure] {
        [System.Runtime.InteropServices.DispId(0x60030002)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// The 0x6004 group, specific to text, starts here. Every member of the interface is read-only,
    /// and each single-value getter is a separate call into the COM object.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040000)]
    System.Int32 Id {
        [System.Runtime.InteropServices.DispId(0x60040000)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Color comes back as a raw Int32, and no unit or packing is defined here. IsDefaultColor is a
    /// separate flag, so code that needs to know about the default state should read it rather than
    /// compare Color against an assumed value.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040001)]
    System.Int32 Color {
        [System.Runtime.InteropServices.DispId(0x60040001)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040002)]
    System.Boolean IsDefaultColor {
        [System.Runtime.InteropServices.DispId(0x60040002)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Font follows the same pattern as Color: an Int32 paired with IsDefaultFont. The integer's
    /// meaning comes from the COM server, not from this declaration.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040003)]
    System.Int32 Font {
        [System.Runtime.InteropServices.DispId(0x60040003)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040004)]
    System.Boolean IsDefaultFont {
        [System.Runtime.InteropServices.DispId(0x60040004)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// CharWidth, CharHeight, CharSpace, LineSpace and StrokeWidth are plain Int32 values, and no
    /// scaling is applied on the .NET side.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040005)]
    System.Int32 CharWidth {
        [System.Runtime.InteropServices.DispId(0x60040005)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040006)]
    System.Int32 CharHeight {
        [System.Runtime.InteropServices.DispId(0x60040006)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040007)]
    System.Int32 CharSpace {
        [System.Runtime.InteropServices.DispId(0x60040007)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040008)]
    System.Int32 LineSpace {
        [System.Runtime.InteropServices.DispId(0x60040008)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040009)]
    System.Int32 StrokeWidth {
        [System.Runtime.InteropServices.DispId(0x60040009)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Justify comes back as ZDG_TEXT_JUSTIFY. As with objectType, the integer is cast straight to
    /// the enum.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x6004000A)]
    [System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_TEXT_JUSTIFY")]
    Lordalia.LE.ZDG_TEXT_JUSTIFY Justify {
        [System.Runtime.InteropServices.DispId(0x6004000A)]
        [return: System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_TEXT_JUSTIFY")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Angle is the only floating-point attribute of the text and is returned as a Double,
    /// unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x6004000B)]
    System.Double Angle {
        [System.Runtime.InteropServices.DispId(0x6004000B)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Position and CenterPoint each fill two out parameters in one call. The single-coordinate
    /// getters further down need two separate calls to read the same pair.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x6004000C)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    void Position(
        [System.Runtime.InteropServices.Out()] out System.Int32 x,
        [System.Runtime.InteropServices.Out()] out System.Int32 y);
    [System.Runtime.InteropServices.DispId(0x6004000D)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    void CenterPoint(
        [System.Runtime.InteropServices.Out()] out System.Int32 x,
        [System.Runtime.InteropServices.Out()] out System.Int32 y);
    /// <summary>
    /// CharCount and LineCount are independent Int32 getters. The interface does not tie either of
    /// them to the length of String.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x6004000E)]
    System.Int32 CharCount {
        [System.Runtime.InteropServices.DispId(0x6004000E)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x6004000F)]
    System.Int32 LineCount {
        [System.Runtime.InteropServices.DispId(0x6004000F)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040010)]
    System.Int32 Width {
        [System.Runtime.InteropServices.DispId(0x60040010)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040011)]
    System.Int32 Height {
        [System.Runtime.InteropServices.DispId(0x60040011)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// String, IdString and HierarchyIdString come back as BSTRs. The marshaler turns each one into
    /// a new System.String and releases the BSTR, so every read allocates.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040012)]
    System.String String {
        [System.Runtime.InteropServices.DispId(0x60040012)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040013)]
    System.String IdString {
        [System.Runtime.InteropServices.DispId(0x60040013)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040014)]
    System.String HierarchyIdString {
        [System.Runtime.InteropServices.DispId(0x60040014)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// PositionX and PositionY are the single-coordinate counterparts of Position.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040015)]
    System.Int32 PositionX {
        [System.Runtime.InteropServices.DispId(0x60040015)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040016)]
    System.Int32 PositionY {
        [System.Runtime.InteropServices.DispId(0x60040016)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// CenterPointX and CenterPointY are the single-coordinate counterparts of CenterPoint. The
    /// DispIds run in sequence, so any added member belongs after this one to keep the vtable
    /// order.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60040017)]
    System.Int32 CenterPointX {
        [System.Runtime.InteropServices.DispId(0x60040017)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }

    [System.Runtime.InteropServices.DispId(0x60040018)]
    System.Int32 CenterPointY {
        [System.Runtime.InteropServices.DispId(0x60040018)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
}

#endregion

#pragma warning restore 1573, 1591
}
