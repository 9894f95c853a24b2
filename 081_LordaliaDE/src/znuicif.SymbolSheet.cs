/*
 * Declares two COM interop interfaces through which managed code reads a symbol sheet and its pins
 * from a native object model. Nothing here holds state, and every member call goes straight to the
 * COM object's vtable. A sheet hands out its properties, shape collections and pins. get_Pin
 * returns IZDG_SymbolPin objects, which expose their own position, properties and an Owner
 * reference. Members bind by vtable slot order, so the declaration order of every member must
 * match the native interface exactly, including the members repeated from the base interfaces.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE;

/// <summary>
/// ComImport means no managed code implements this interface. Instances are runtime-callable
/// wrappers around native objects. Casting one to this interface issues a QueryInterface for the
/// Guid, and that cast throws InvalidCastException if the native object does not support that IID.
/// </summary>
[ComImport]
[Guid("9ADB02EE-6962-4646-A6D8-63FBC6573031")]
[TypeLibType(4160)]
public interface IZDG_SymbolPin : IZDG_Figure
{
    /// <summary>
    /// ObjectId, objectType and Owner repeat the base object members so that they take the first
    /// slots after the standard COM slots. Members inherited by a ComImport interface add no slots
    /// of their own. Removing or reordering these would shift every later call onto the wrong
    /// native method.
    /// </summary>
    [DispId(1610743808)]
    IZDG_ObjectId ObjectId
    {
        // None of these members uses PreserveSig, so a failing HRESULT from the native getter
        // surfaces as a managed exception rather than a return code. A returned interface pointer
        // is wrapped in a runtime-callable wrapper.
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743808)]
        get;
    }

    /// <summary>
    /// ComAliasName only records the type-library alias. The value crosses the boundary as the
    /// underlying integer of ZDG_OBJECT_TYPE.
    /// </summary>
    [DispId(1610743809)]
    [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
    ZDG_OBJECT_TYPE objectType
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        [DispId(1610743809)]
        get;
    }

    /// <summary>
    /// Owner comes back typed as the general IZDG_Object. Casting it to a more specific interface
    /// performs a QueryInterface and throws if that interface is unsupported.
    /// </summary>
    [DispId(1610743810)]
    IZDG_Object Owner
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743810)]
        get;
    }

    /// <summary>
    /// DrawFlag through Contains form the next DispId block after the object members, and they must
    /// stay in this position.
    /// </summary>
    [DispId(1610809344)]
    bool DrawFlag
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        get;
    }

    /// <summary>
    /// Boundary fills all four edges through out parameters in a single native call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809345)]
    void Boundary(out int left, out int top, out int right, out int bottom);

    /// <summary>
    /// C# allows only one indexer per interface, so this parameterized property is the indexer, and
    /// IndexerName names it Contains in metadata. Callers write pin[figure] and get a bool. No
    /// MarshalAs is given, so default interop bool marshaling applies.
    /// </summary>
    [IndexerName("Contains")]
    [DispId(1610809346)]
    bool this[[In][MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        get;
    }

    /// <summary>
    /// id and the members after it form the pin's own block, laid out after the figure block.
    /// </summary>
    [DispId(1610874880)]
    int id
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874880)]
        get;
    }

    /// <summary>
    /// SpecialName marks this as the getter of a parameterized property that C# cannot express by
    /// name. It is therefore called as an ordinary method, e.g. pin.get_IncludesId(3).
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874881)]
    bool get_IncludesId([In] int id);

    [DispId(1610874882)]
    int BitWidth
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874882)]
        get;
    }

    /// <summary>
    /// Position returns x and y in one call, while PositionX and PositionY below read each
    /// coordinate in a call of its own.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610874883)]
    void Position(out int x, out int y);

    [DispId(1610874884)]
    IZDG_EnumObjects Properties
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874884)]
        get;
    }

    /// <summary>
    /// Name is marshaled as a BSTR for the duration of the call. get_Property returns the property
    /// object, whereas get_PropertyValue below returns only its value as a string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874885)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Property get_Property([In][MarshalAs(UnmanagedType.BStr)] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874886)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_PropertyValue([In][MarshalAs(UnmanagedType.BStr)] string Name);

    [DispId(1610874887)]
    IZDG_EnumObjects PropertyViewers
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874887)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874888)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_PropertyViewer get_PropertyViewer([In] int id);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874889)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_PropertyViewer get_PropertyViewerByName([In][MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// The returned BSTR is converted into a managed string and released by the marshaler.
    /// </summary>
    [DispId(1610874890)]
    string IdString
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610874890)]
        get;
    }

    [DispId(1610874891)]
    string HierarchyIdString
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610874891)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874892)]
    bool get_IsLockedProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// illegal is an out-only BSTR produced by the callee and converted by the marshaler.
    /// get_CheckBanCode and CheckBanCodeEx have identical signatures but separate DispIds and
    /// slots, so both must remain declared.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874893)]
    bool get_CheckBanCode([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

    [DispId(1610874894)]
    int PositionX
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874894)]
        get;
    }

    [DispId(1610874895)]
    int PositionY
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874895)]
        get;
    }

    /// <summary>
    /// ComAliasName again only records the alias, and the direction crosses as the enum's
    /// underlying integer.
    /// </summary>
    [DispId(1610874896)]
    [ComAliasName("Lordalia.DE.ZDG_LEADLINE_DIRECTION")]
    ZDG_LEADLINE_DIRECTION LeadLineDirection
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Lordalia.DE.ZDG_LEADLINE_DIRECTION")]
        [DispId(1610874896)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610874897)]
    bool CheckBanCodeEx([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);
}

/// <summary>
/// Extends IZDG_Sheet. It redeclares the object-level members first, then the sheet block from
/// Region to Zone, then the symbol-sheet block from get_BlankPinId onward. Slot order matters here
/// exactly as it does for the pin interface.
/// </summary>
[ComImport]
[TypeLibType(4160)]
[Guid("516BE4D3-6122-4012-A809-B978CA28962C")]
public interface IZDG_SymbolSheet : IZDG_Sheet
{
    [DispId(1610743808)]
    IZDG_ObjectId ObjectId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743808)]
        get;
    }

    [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
    [DispId(1610743809)]
    ZDG_OBJECT_TYPE objectType
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        [DispId(1610743809)]
        get;
    }

    [DispId(1610743810)]
    IZDG_Object Owner
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743810)]
        get;
    }

    /// <summary>
    /// Region returns the four edges in one call. RegionLeft through RegionBottom at the end read
    /// each edge in a separate call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809344)]
    void Region(out int left, out int top, out int right, out int bottom);

    [DispId(1610809345)]
    int RegionColor
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        get;
    }

    [DispId(1610809346)]
    bool RegionDrawFlag
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        get;
    }

    [DispId(1610809347)]
    bool IsEditing
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        get;
    }

    [DispId(1610809348)]
    IZDG_EnumObjects Properties
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809348)]
        get;
    }

    /// <summary>
    /// The metadata name of this indexer is Property, so callers write sheet["name"] to get an
    /// IZDG_Property. get_PropertyValue returns just the value as a string.
    /// </summary>
    [IndexerName("Property")]
    [DispId(1610809349)]
    IZDG_Property this[[In][MarshalAs(UnmanagedType.BStr)] string Name]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809349)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809350)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_PropertyValue([In][MarshalAs(UnmanagedType.BStr)] string Name);

    [DispId(1610809351)]
    IZDG_EnumObjects PropertyViewers
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809351)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809352)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_PropertyViewer get_PropertyViewer([In] int id);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809353)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_PropertyViewer get_PropertyViewerByName([In][MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// Polylines, polygons, texts, circles and frames each follow the same three members: get_X(id)
    /// for one item, an IZDG_EnumObjects for enumeration, and an int count.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809354)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Polyline get_Polyline([In] int id);

    [DispId(1610809355)]
    IZDG_EnumObjects Polylines
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809355)]
        get;
    }

    [DispId(1610809356)]
    int PolylineCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809356)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809357)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Polygon get_Polygon([In] int id);

    [DispId(1610809358)]
    IZDG_EnumObjects Polygons
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809358)]
        get;
    }

    [DispId(1610809359)]
    int PolygonCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        get;
    }

    /// <summary>
    /// COM binds this call by slot, not by name, so the lowercase spelling of get_text has no
    /// effect on which native method runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809360)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Text get_text([In] int id);

    [DispId(1610809361)]
    IZDG_EnumObjects Texts
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809361)]
        get;
    }

    [DispId(1610809362)]
    int TextCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809363)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Circle get_Circle([In] int id);

    [DispId(1610809364)]
    IZDG_EnumObjects Circles
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809364)]
        get;
    }

    [DispId(1610809365)]
    int CircleCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809365)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610809366)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_Frame get_Frame([In] int id);

    [DispId(1610809367)]
    IZDG_EnumObjects Frames
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809367)]
        get;
    }

    [DispId(1610809368)]
    int FrameCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        get;
    }

    /// <summary>
    /// Grid and Zone each return a single object rather than a collection.
    /// </summary>
    [DispId(1610809369)]
    IZDG_Grid Grid
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809369)]
        get;
    }

    [DispId(1610809370)]
    IZDG_Zone Zone
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809370)]
        get;
    }

    /// <summary>
    /// get_BlankPinId begins the symbol-sheet block. min and max pass through unchanged with no
    /// managed-side range check, and a failing HRESULT from the native call becomes an exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874880)]
    int get_BlankPinId([In] int min, [In] int max);

    [DispId(1610874881)]
    int MinPinId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874881)]
        get;
    }

    [DispId(1610874882)]
    int MaxPinId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874882)]
        get;
    }

    [DispId(1610874883)]
    int PinCount
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874883)]
        get;
    }

    /// <summary>
    /// get_Pin returns the IZDG_SymbolPin declared above, which links the two interfaces. Pins
    /// enumerates the pins, while PinCount, MinPinId and MaxPinId report the count and the id
    /// bounds.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874884)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IZDG_SymbolPin get_Pin([In] int id);

    [DispId(1610874885)]
    IZDG_EnumObjects Pins
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610874885)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874886)]
    bool get_IsLockedProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1610874887)]
    bool get_CheckBanCode([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

    /// <summary>
    /// CheckBanCodeEx has the same signature as get_CheckBanCode but is a plain method in its own
    /// slot.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610874888)]
    bool CheckBanCodeEx([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

    /// <summary>
    /// RegionLeft, RegionTop, RegionRight and RegionBottom read the region edges one per call,
    /// after every other symbol-sheet member.
    /// </summary>
    [DispId(1610874889)]
    int RegionLeft
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874889)]
        get;
    }

    [DispId(1610874890)]
    int RegionTop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874890)]
        get;
    }

    [DispId(1610874891)]
    int RegionRight
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874891)]
        get;
    }

    [DispId(1610874892)]
    int RegionBottom
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874892)]
        get;
    }
}
