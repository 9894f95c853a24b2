/*
 * Declares a COM interface with a fixed IID, derived from IUnknown, through which managed code
 * drives a COM object that exposes a radial diameter dimension. Each call is made through the
 * vtable slot that matches the member's position in this declaration, so the order of members is
 * the binary contract with the object. The members are mostly GetState_/SetState_ accessors for
 * flags and values, plus operations for moving and transforming, for bracketing modifications, for
 * iterating and editing the group's children, for managing dimension references, and for reaching
 * the child text and track primitives. Booleans cross as single bytes and interface-typed values
 * cross as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
namespace RT_PCB {

/// <summary>
/// QueryInterface uses the GUID as the interface identity, so changing it makes casts from a COM
/// object to this interface fail. InterfaceIsIUnknown means there is no IDispatch part, so slots
/// begin straight after the three IUnknown methods.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("E159D1FB-BDA8-4AD7-9E16-DED01A407BE3")]
public interface IPCB_RadialDiameterDimension : IPCB_RadialDimension, IPCB_Dimension, IPCB_Group, IPCB_Primitive
{
    /// <summary>
    /// These first members repeat members that the inherited interfaces also declare. For an
    /// IUnknown-based interface, .NET builds the vtable only from the members declared in the
    /// interface itself, and these repeats are what place the inherited slots first. Inserting,
    /// removing or reordering any member shifts every later slot, and calls would then reach the
    /// wrong method on the object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();
    TObjectId GetState_ObjectID();
    TV6_Layer GetState_Layer();
    /// <summary>
    /// Without MarshalAs I1, interop marshals bool as a four-byte Win32 BOOL. The I1 attribute
    /// makes each flag cross as one byte, so dropping it from any getter or setter would misread or
    /// miswrite the value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();
    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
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
    /// Setters here are not next to their getters; what counts is the slot order, not any grouping
    /// by name, so keep each member where it stands.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    void SetState_Layer(TV6_Layer argLayer);
    string GetState_ObjectIDString();
    string GetState_Identifier();
    string GetState_DescriptorString();
    string GetState_DetailString();
    string GetState_UniqueId();
    string GetState_Handle();
    /// <summary>
    /// A string without MarshalAs on a COM interface is marshalled as a BSTR by default. [In] makes
    /// the value flow only to the callee, so any change the callee makes is not copied back.
    /// </summary>
    void SetState_UniqueID([In] string argValue);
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
    /// The address comes back as a bare IntPtr, with no wrapper and no reference counting attached.
    /// Nothing in the type says who owns what it points at or how long it stays valid.
    /// </summary>
    IntPtr I_ObjectAddress();
    /// <summary>
    /// TCoordRect from the Basic namespace is returned by value, so its layout must match the
    /// layout the object returns in this slot.
    /// </summary>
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
    /// <summary>
    /// BeginModify, EndModify and CancelModify take no arguments and return nothing. Nothing in the
    /// declaration enforces a call order among them; any rule about how they pair up is kept by the
    /// callers and the object.
    /// </summary>
    void BeginModify();
    void EndModify();
    void CancelModify();
    /// <summary>
    /// The StringBuilder is marshalled as a caller-allocated UTF-16 buffer sized from its Capacity,
    /// and the callee writes into it. Set the capacity before the call; RequiredParamterSpace in
    /// the next slot returns an int that callers can read first.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    int RequiredParamterSpace();
    void SetState_V7Layer(Basic.TV7_Layer argL);
    Basic.TV7_Layer GetState_V7Layer();
    Basic.TCoordRect BoundingRectangleChildren();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();
    /// <summary>
    /// All eight arguments are positional and typed exactly as the object's slot expects: a bool as
    /// one byte, the colour as a 32-bit unsigned value, and three single-precision floats. Changing
    /// any type or their order corrupts the call frame.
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
    /// <summary>
    /// GetPrimitiveAt takes both an index and a TObjectId. GetPrimitiveCount takes a TObjectSet, so
    /// any count used to bound indices depends on the set the caller passes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
    int GetPrimitiveCount(TObjectSet argObjectSet);
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();
    [return: MarshalAs(UnmanagedType.I1)]
    bool FastSetState_XSizeYSize();
    void SetState_LayersUsedArray();
    /// <summary>
    /// Each call returns an iterator as a COM interface pointer, which the runtime wraps for
    /// managed use. GroupIterator_Destroy takes the reference by ref, so the callee can replace the
    /// caller's variable as well as release the iterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_GroupIterator GroupIterator_Create();
    void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
    /// <summary>
    /// AddPCBObject and RemovePCBObject pass the child as an interface pointer, so the argument
    /// must be a primitive obtained from COM.
    /// </summary>
    void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive ReplicateWithChildren();
    /// <summary>
    /// The dimension-level members begin here. Coordinates, sizes and widths are plain 32-bit ints,
    /// and TextValue alone is a single-precision float.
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
    /// References are read one at a time by index, alongside GetState_References_Count. No bounds
    /// check happens on the managed side, so an out-of-range index reaches the object as is.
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
    void SetState_References(int argI, TDimensionReference argValue);
    void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);
    void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);
    void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);
    void SetState_FontName(string argFontName);
    void MoveTextByXY(int argX, int argY);
    void MoveTextToXY(int argX, int argY);
    void RotateAroundXY(int argX, int argY, double argngle);
    /// <summary>
    /// References_Add appends a reference, References_Delete removes one by index, and
    /// References_DeleteLast removes the final one. References_IndexOf takes a primitive and an int
    /// index. References_Validate returns a one-byte bool.
    /// </summary>
    void References_Add(TDimensionReference argr);
    void References_Delete(int argIndex);
    void References_DeleteLast();
    int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool References_Validate();
    void ResetPrefixIfNeeded();
    /// <summary>
    /// AngleStep is a double in both directions. RotateBy and RotateAroundXY also take their angles
    /// as doubles, not as int coordinates.
    /// </summary>
    double GetState_AngleStep();
    void SetState_AngleStep(double argValue);
    /// <summary>
    /// Text returns a child text primitive as a COM interface pointer, which the runtime wraps on
    /// return. The accessors after it return child tracks in the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Text Text();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow_Track1();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow_Track2();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Line1_Track();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Line2_Track();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow2_Track1();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Arrow2_Track2();
    /// <summary>
    /// Line3_Track holds the last slot. A new member belongs after it only if the object really has
    /// a method at that next slot, since anything declared beyond the object's vtable would
    /// dispatch to an invalid entry.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Track Line3_Track();
}
}
