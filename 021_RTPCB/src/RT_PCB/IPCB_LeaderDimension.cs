/*
 * Describes, for COM interop, the member layout of a leader dimension object. Each method maps, in
 * declaration order, to one slot of an IUnknown-based vtable, so a managed caller holding this
 * interface calls straight into the object's implementation through those slots. Members that the
 * listed base interfaces also declare are declared again here, because .NET does not place
 * base-interface members in a derived COM interface's vtable. State is read and written through
 * GetState_/SetState_ methods, and the drawn parts (text, arcs, tracks) come back as their own COM
 * interfaces.
 */
using System.Text;
using System.Runtime.InteropServices;
using System;

namespace RT_PCB
{
  /// <summary>
  /// QueryInterface uses this Guid as the interface ID when a COM object is cast to this type; if
  /// it differs from the ID the implementing object answers to, the cast fails with
  /// InvalidCastException.
  /// </summary>
  [Guid("9F603BAE-89C6-4D3D-B2D5-0168B113B974")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IPCB_LeaderDimension:IPCB_Dimension,IPCB_Group,IPCB_Primitive
  {
    /// <summary>
    /// Interface returns are marshaled as COM interface pointers and wrapped in runtime callable
    /// wrappers, and a null pointer arrives as null, so results should be checked before use.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();
    /// <summary>
    /// Slot order matters for every declaration: inserting, removing or reordering one shifts all
    /// later vtable slots, and calls then reach the wrong method with mismatched arguments and no
    /// compile-time error.
    /// </summary>
    TObjectId GetState_ObjectID();
    TV6_Layer GetState_Layer();
    /// <summary>
    /// I1 marshals the bool as a single byte, zero meaning false and any nonzero value true;
    /// without it COM methods default to a two-byte VARIANT_BOOL, which changes the width read from
    /// the call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();
    /// <summary>
    /// Parameters get the same one-byte marshaling as the getters; every bool in this interface
    /// carries I1, and a new bool member needs it too to keep the same width.
    /// </summary>
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();
    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
    /// <summary>
    /// argIndex is passed through unchanged as a 32-bit integer; the interface itself does no range
    /// check, so valid indexes are whatever the implementation accepts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argIndex);
    void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag();
    void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();
    void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_Direct();
    void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vNet();
    void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon();
    void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vComponent();
    void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate();
    void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vDimension();
    void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Used();
    void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCError();
    void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag1();
    void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag2();
    void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag3();
    void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw();
    void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Moveable();
    void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_UserRouted();
    void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_TearDrop();
    void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting();
    void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Top();
    void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom();
    void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top();
    void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom();
    void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top();
    void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom();
    void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsKeepout();
    void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit();
    void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PolygonOutline();
    void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InBoard();
    void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InPolygon();
    void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InComponent();
    void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InNet();
    void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InCoordinate();
    void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InDimension();
    void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DrawAsPreview();
    void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();
    /// <summary>
    /// The board and layer setters sit after the boolean pairs even though their getters are near
    /// the top; that split is part of the slot layout and has to stay as it is.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    void SetState_Layer(TV6_Layer argLayer);
    /// <summary>
    /// Strings without MarshalAs are marshaled as BSTR in COM interfaces: a returned string is
    /// copied into a managed string and the native BSTR is freed by the marshaler.
    /// </summary>
    string GetState_ObjectIDString();
    string GetState_Identifier();
    string GetState_DescriptorString();
    string GetState_DetailString();
    string GetState_UniqueId();
    string GetState_Handle();
    /// <summary>
    /// [In] only restates the default for a string parameter: the value goes across as a BSTR copy,
    /// and nothing the callee does to it comes back to the caller.
    /// </summary>
    void SetState_UniqueID([In] string argValue);
    /// <summary>
    /// The index is an unsigned 16-bit value ranging from 0 to 65535; casting a larger managed int
    /// in an unchecked context wraps silently, for example 65536 becomes 0 and 65537 becomes 1.
    /// </summary>
    ushort GetState_Index();
    void SetState_Index(ushort argIndex);
    int GetState_UnionIndex();
    void SetState_UnionIndex(int argValue);
    TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
    int GetState_ReliefConductorWidth();
    int GetState_ReliefEntries();
    int GetState_ReliefAirGap();
    int GetState_PasteMaskExpansion();
    int GetState_SolderMaskExpansion();
    int GetState_PowerPlaneClearance();
    int GetState_PowerPlaneReliefExpansion();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Net GetState_Net();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Component GetState_Component();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Polygon GetState_Polygon();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Coordinate GetState_Coordinate();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Dimension GetState_Dimension();
    TViewableObjectID GetState_ViewableObjectID();
    void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
    void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
    void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
    void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
    void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
    /// <summary>
    /// The address comes back as a plain IntPtr that the marshaler neither tracks nor
    /// reference-counts, so it is meaningful only while the object behind this interface stays
    /// alive.
    /// </summary>
    IntPtr I_ObjectAddress();
    Basic.TCoordRect BoundingRectangle();
    Basic.TCoordRect BoundingRectangleForSelection();
    Basic.TCoordRect BoundingRectangleForPainting();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsHidden();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable(TAdvPCBFileFormatVersion argVer);
    void MoveByXY(int argX, int argY);
    void MoveToXY(int argX, int argY);
    void RotateBy(double argngle);
    void FlipXY(int argxis, TMirrorOperation argMirrOp);
    void Mirror(int argxis, TMirrorOperation argMirrOp);
    void SwapLayerPairs();
    void GraphicallyInvalidate();
    void BeginModify();
    void EndModify();
    void CancelModify();
    /// <summary>
    /// The StringBuilder is passed as a writable wide-character buffer of its current Capacity, and
    /// the text written into it is copied back after the call, so Capacity must be large enough
    /// before calling.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    int RequiredParamterSpace();
    void SetState_V7Layer(Basic.TV7_Layer argL);
    Basic.TV7_Layer GetState_V7Layer();
    Basic.TCoordRect BoundingRectangleChildren();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();
    /// <summary>
    /// All eight arguments are passed by value in the listed order, the bool as one byte and the
    /// colour as a 32-bit unsigned value; changing any type alters what the callee reads.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
    int GetState_XLocation();
    int GetState_YLocation();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PrimitiveLock();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_LayerUsed(TV6_Layer argL);
    void SetState_XLocation(int argX);
    void SetState_YLocation(int argY);
    void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);
    void FreePrimitives();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
    int GetPrimitiveCount(TObjectSet argObjectSet);
    /// <summary>
    /// Despite the setter-style name this takes no argument and returns a one-byte bool result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();
    [return: MarshalAs(UnmanagedType.I1)]
    bool FastSetState_XSizeYSize();
    void SetState_LayersUsedArray();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_GroupIterator GroupIterator_Create();
    /// <summary>
    /// The iterator is passed by ref, so the implementation may write back into the caller's
    /// variable; read the variable again after the call instead of relying on the reference held
    /// before it.
    /// </summary>
    void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
    void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive ReplicateWithChildren();
    /// <summary>
    /// The getters from here to the font name are matched, in the same order, by the setters that
    /// follow them; References_Count is the only one of them without a setter.
    /// </summary>
    TDimensionKind GetState_DimensionKind();
    int GetState_TextX();
    int GetState_TextY();
    int GetState_X1Location();
    int GetState_Y1Location();
    int GetState_Size();
    int GetState_LineWidth();
    int GetState_TextHeight();
    int GetState_TextWidth();
    int GetState_TextFont();
    int GetState_TextLineWidth();
    TDimensionTextPosition GetState_TextPosition();
    int GetState_TextGap();
    string GetState_TextFormat();
    TDimensionUnit GetState_TextDimensionUnit();
    int GetState_TextPrecision();
    string GetState_TextPrefix();
    string GetState_TextSuffix();
    /// <summary>
    /// TextValue is a 32-bit float with about seven significant digits, so 123456.789 is stored as
    /// 123456.7890625 and larger values lose fractional precision sooner.
    /// </summary>
    float GetState_TextValue();
    int GetState_ArrowSize();
    int GetState_ArrowLineWidth();
    int GetState_ArrowLength();
    TDimensionArrowPosition GetState_ArrowPosition();
    int GetState_ExtensionOffset();
    int GetState_ExtensionLineWidth();
    int GetState_ExtensionPickGap();
    TUnitStyle GetState_Style();
    /// <summary>
    /// argI selects one reference entry and References_Count reports how many there are; the
    /// interface places no bound on argI, so checking it against the count is left to the caller.
    /// </summary>
    TDimensionReference GetState_References(int argI);
    int GetState_References_Count();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_UseTTFonts();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Bold();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Italic();
    string GetState_FontName();
    void SetState_DimensionKind(TDimensionKind argValue);
    void SetState_TextX(int argValue);
    void SetState_TextY(int argValue);
    void SetState_X1Location(int argValue);
    void SetState_Y1Location(int argValue);
    void SetState_Size(int argValue);
    void SetState_LineWidth(int argValue);
    void SetState_TextHeight(int argValue);
    void SetState_TextWidth(int argValue);
    void SetState_TextFont(int argValue);
    void SetState_TextLineWidth(int argValue);
    void SetState_TextPosition(TDimensionTextPosition argValue);
    void SetState_TextGap(int argValue);
    void SetState_TextFormat(string argValue);
    void SetState_TextDimensionUnit(TDimensionUnit argValue);
    void SetState_TextPrecision(int argValue);
    void SetState_TextPrefix(string argValue);
    void SetState_TextSuffix(string argValue);
    void SetState_TextValue(float argValue);
    void SetState_ArrowSize(int argValue);
    void SetState_ArrowLineWidth(int argValue);
    void SetState_ArrowLength(int argValue);
    void SetState_ArrowPosition(TDimensionArrowPosition argValue);
    void SetState_ExtensionOffset(int argValue);
    void SetState_ExtensionLineWidth(int argValue);
    void SetState_ExtensionPickGap(int argValue);
    void SetState_Style(TUnitStyle argValue);
    /// <summary>
    /// Unlike References_Add, this takes an index as well as a value, so it addresses an entry that
    /// is already there.
    /// </summary>
    void SetState_References(int argI, TDimensionReference argValue);
    void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);
    void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);
    void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);
    void SetState_FontName(string argFontName);
    void MoveTextByXY(int argX, int argY);
    void MoveTextToXY(int argX, int argY);
    void RotateAroundXY(int argX, int argY, double argngle);
    void References_Add(TDimensionReference argr);
    void References_Delete(int argIndex);
    void References_DeleteLast();
    /// <summary>
    /// The primitive goes across as a COM interface pointer, and a null reference is marshaled as a
    /// null pointer.
    /// </summary>
    int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool References_Validate();
    void ResetPrefixIfNeeded();
    TShape GetState_Shape();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Dot();
    int GetState_DotSize();
    void SetState_Shape(TShape argValue);
    void SetState_Dot([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_DotSize(int argValue);
    /// <summary>
    /// Each accessor from here to the end returns one drawn part as its own COM interface, so the
    /// caller works with that part through the part's own methods.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Text Text();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Arc Dot_Arc();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Arc Circle_Arc();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow_Track1();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow_Track2();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Square_Track1();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Square_Track2();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Square_Track3();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Square_Track4();
    /// <summary>
    /// Unlike the fixed accessors above, this one picks its track by argI, on which the interface
    /// places no bound.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Line_Track(int argI);
  }
}
