/*
 * Describes, as a COM interface with an IUnknown-only vtable, what a datum dimension object
 * exposes to managed code. This covers the generic primitive state (board, layers, flags, net and
 * component links, bounds, moves and edits), group and child-primitive access, and the dimension
 * text, arrow, extension-line and reference settings. Every member carries `new` because COM
 * interop builds a derived interface's vtable from its own declarations only, so the members
 * inherited from IPCB_Dimension are repeated here to fill this interface's slots. Each call goes
 * to the native slot at the member's position, so the declaration order is part of the contract.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface identifier used when the object is queried for this interface.
    /// InterfaceIsIUnknown means the slots start right after QueryInterface, AddRef and Release,
    /// with no IDispatch slots, so calls bind by position and not by name.
    /// </summary>
    [Guid("DC3A6A77-CBD2-455C-9CC2-782E377FD873")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DatumDimension : IPCB_Dimension
    {
        /// <summary>
        /// Each `new` hides the inherited IPCB_Dimension declaration without changing the
        /// signature. Removing, inserting or reordering any of these redeclarations shifts every
        /// later slot and sends calls to the wrong native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Board GetState_Board();

        new TObjectId GetState_ObjectID();

        new TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 marshals the bool as a single byte. Without it, interop would use the four-byte Win32
        /// BOOL and read or write the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selected();

        /// <summary>
        /// The same one-byte layout applies to bool parameters, so every bool setter in this
        /// interface carries the I1 attribute too.
        /// </summary>
        new void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsPreRoute();

        new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex picks one selection-memory entry by int; no range check happens on the managed
        /// side, so its valid range is whatever the native side accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InSelectionMemory(int argIndex);

        new void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_PadCacheRobotFlag();

        new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled();

        new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_Direct();

        new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vNet();

        new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vPolygon();

        new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vComponent();

        new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vCoordinate();

        new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vDimension();

        new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Used();

        new void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DRCError();

        new void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag1();

        new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag2();

        new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag3();

        new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableDraw();

        new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Moveable();

        new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_UserRouted();

        new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_TearDrop();

        new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting();

        new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting_Top();

        new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting_Bottom();

        new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTestPoint_Top();

        new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTestPoint_Bottom();

        new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAssyTestPoint_Top();

        new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAssyTestPoint_Bottom();

        new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsKeepout();

        new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_AllowGlobalEdit();

        new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_PolygonOutline();

        new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InBoard();

        new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InPolygon();

        new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InComponent();

        new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InNet();

        new void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InCoordinate();

        new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InDimension();

        new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DrawAsPreview();

        new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsElectricalPrim();

        /// <summary>
        /// The Board and Layer setters sit here, apart from their getters near the top, because
        /// position decides which native slot each member binds to; moving them beside their
        /// getters would rebind both and every member in between.
        /// </summary>
        new void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        new void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// String results use the default interface string marshaling, a BSTR, which the marshaler
        /// turns into a managed string and frees.
        /// </summary>
        new String GetState_ObjectIDString();

        new String GetState_Identifier();

        new String GetState_DescriptorString();

        new String GetState_DetailString();

        new String GetState_UniqueId();

        new String GetState_Handle();

        /// <summary>
        /// [In] limits the string to a one-way copy toward the callee; nothing the native side does
        /// to it comes back to the caller.
        /// </summary>
        new void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so it spans 0 to 65535, while the union index
        /// below is a signed 32-bit int.
        /// </summary>
        new ushort GetState_Index();

        new void SetState_Index(ushort argIndex);

        new int GetState_UnionIndex();

        new void SetState_UnionIndex(int argValue);

        new TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        new int GetState_ReliefConductorWidth();

        new int GetState_ReliefEntries();

        new int GetState_ReliefAirGap();

        new int GetState_PasteMaskExpansion();

        new int GetState_SolderMaskExpansion();

        new int GetState_PowerPlaneClearance();

        new int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Interface-typed results and parameters are marshaled as COM interface pointers of the
        /// named interface, so the caller gets an IPCB_Net reference rather than a raw pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Net GetState_Net();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Component GetState_Component();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Polygon GetState_Polygon();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Dimension GetState_Dimension();

        new TViewableObjectID GetState_ViewableObjectID();

        new void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        new void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// Returns a native address as a bare IntPtr; the marshaler attaches no type or reference
        /// counting to it.
        /// </summary>
        new IntPtr I_ObjectAddress();

        new TCoordRect BoundingRectangle();

        new TCoordRect BoundingRectangleForSelection();

        new TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        new void MoveByXY(int argX, int argY);

        new void MoveToXY(int argX, int argY);

        /// <summary>
        /// The rotation amount is a double, unlike the int coordinates taken by the move, flip and
        /// mirror members around it.
        /// </summary>
        new void RotateBy(double argngle);

        new void FlipXY(int argxis, TMirrorOperation argMirrOp);

        new void Mirror(int argxis, TMirrorOperation argMirrOp);

        new void SwapLayerPairs();

        new void GraphicallyInvalidate();

        new void BeginModify();

        new void EndModify();

        new void CancelModify();

        /// <summary>
        /// LPWStr on a StringBuilder passes a wide-character buffer sized from the builder's
        /// capacity, and text the callee writes is copied back into the builder. The capacity
        /// therefore has to be set large enough before the call, since the callee sees only that
        /// much space.
        /// </summary>
        new void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        /// <summary>
        /// Binding is by slot position, so the spelling of this member's name has no effect on
        /// which native method is called.
        /// </summary>
        new int RequiredParamterSpace();

        new void SetState_V7Layer(TV7_Layer argL);

        new TV7_Layer GetState_V7Layer();

        new TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy comes back typed as IPCB_Primitive, not as IPCB_DatumDimension; to use the
        /// dimension members on it, the result has to be cast, which queries it for this
        /// interface's GUID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Primitive Replicate();

        /// <summary>
        /// Eight values go in one call: a one-byte bool, a 32-bit unsigned colour, floats
        /// argOpacity, argsx, argsy and argSZ, and ints argz and argHeight, all by value in this
        /// order.
        /// </summary>
        new void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity,
            int argz, int argHeight, float argsx, float argsy, float argSZ);

        new int GetState_XLocation();

        new int GetState_YLocation();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_PrimitiveLock();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_LayerUsed(TV6_Layer argL);

        new void SetState_XLocation(int argX);

        new void SetState_YLocation(int argY);

        new void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);

        new void FreePrimitives();

        /// <summary>
        /// The int index is passed straight through without a managed-side bounds check, together
        /// with an object ID that filters the lookup by type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

        new int GetPrimitiveCount(TObjectSet argObjectSet);

        /// <summary>
        /// Takes no arguments yet returns a one-byte bool, as does the FastSetState variant below,
        /// so the result has to be read to learn the outcome.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool SetState_XSizeYSize();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool FastSetState_XSizeYSize();

        new void SetState_LayersUsedArray();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_GroupIterator GroupIterator_Create();

        /// <summary>
        /// The iterator is passed by ref, so the native side receives the address of the caller's
        /// interface variable and may change what that variable holds once the call returns.
        /// </summary>
        new void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

        new void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        new void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Primitive ReplicateWithChildren();

        /// <summary>
        /// From here on, the members cover the dimension-specific state: a block of getters, then a
        /// matching block of setters starting at SetState_DimensionKind, then text movement and
        /// reference-list operations.
        /// </summary>
        new TDimensionKind GetState_DimensionKind();

        new int GetState_TextX();

        new int GetState_TextY();

        new int GetState_X1Location();

        new int GetState_Y1Location();

        new int GetState_Size();

        new int GetState_LineWidth();

        new int GetState_TextHeight();

        new int GetState_TextWidth();

        new int GetState_TextFont();

        new int GetState_TextLineWidth();

        new TDimensionTextPosition GetState_TextPosition();

        new int GetState_TextGap();

        /// <summary>
        /// The format, prefix, suffix and font name strings come back as BSTRs, like the other
        /// string results.
        /// </summary>
        new String GetState_TextFormat();

        new TDimensionUnit GetState_TextDimensionUnit();

        new int GetState_TextPrecision();

        new String GetState_TextPrefix();

        new String GetState_TextSuffix();

        /// <summary>
        /// The text value is a single-precision float, while the angle further down uses a double,
        /// so values set through these two keep different precision.
        /// </summary>
        new float GetState_TextValue();

        new int GetState_ArrowSize();

        new int GetState_ArrowLineWidth();

        new int GetState_ArrowLength();

        new TDimensionArrowPosition GetState_ArrowPosition();

        new int GetState_ExtensionOffset();

        new int GetState_ExtensionLineWidth();

        new int GetState_ExtensionPickGap();

        new TUnitStyle GetState_Style();

        /// <summary>
        /// References are addressed by int index with no managed-side bounds check; valid positions
        /// are those the native list holds, as counted by the member below.
        /// </summary>
        new TDimensionReference GetState_References(int argI);

        new int GetState_References_Count();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_UseTTFonts();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Bold();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Italic();

        new String GetState_FontName();

        new void SetState_DimensionKind(TDimensionKind argValue);

        new void SetState_TextX(int argValue);

        new void SetState_TextY(int argValue);

        new void SetState_X1Location(int argValue);

        new void SetState_Y1Location(int argValue);

        new void SetState_Size(int argValue);

        new void SetState_LineWidth(int argValue);

        new void SetState_TextHeight(int argValue);

        new void SetState_TextWidth(int argValue);

        new void SetState_TextFont(int argValue);

        new void SetState_TextLineWidth(int argValue);

        new void SetState_TextPosition(TDimensionTextPosition argValue);

        new void SetState_TextGap(int argValue);

        /// <summary>
        /// String parameters without MarshalAs default to BSTR for interface methods, so the native
        /// side receives its own length-prefixed copy of the text.
        /// </summary>
        new void SetState_TextFormat(String argValue);

        new void SetState_TextDimensionUnit(TDimensionUnit argValue);

        new void SetState_TextPrecision(int argValue);

        new void SetState_TextPrefix(String argValue);

        new void SetState_TextSuffix(String argValue);

        new void SetState_TextValue(float argValue);

        new void SetState_ArrowSize(int argValue);

        new void SetState_ArrowLineWidth(int argValue);

        new void SetState_ArrowLength(int argValue);

        new void SetState_ArrowPosition(TDimensionArrowPosition argValue);

        new void SetState_ExtensionOffset(int argValue);

        new void SetState_ExtensionLineWidth(int argValue);

        new void SetState_ExtensionPickGap(int argValue);

        new void SetState_Style(TUnitStyle argValue);

        new void SetState_References(int argI, TDimensionReference argValue);

        /// <summary>
        /// Like every other bool here, this flag crosses as one byte because of the I1 attribute.
        /// </summary>
        new void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

        new void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

        new void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

        new void SetState_FontName(String argFontName);

        new void MoveTextByXY(int argX, int argY);

        new void MoveTextToXY(int argX, int argY);

        /// <summary>
        /// Takes the centre point as int X and Y plus a double angle, unlike RotateBy, which takes
        /// the angle alone.
        /// </summary>
        new void RotateAroundXY(int argX, int argY, double argngle);

        new void References_Add(TDimensionReference argr);

        new void References_Delete(int argIndex);

        new void References_DeleteLast();

        new int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);

        /// <summary>
        /// The validation result is a one-byte bool; the checks it makes happen entirely on the
        /// native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool References_Validate();

        new void ResetPrefixIfNeeded();

        new double GetState_Angle();

        new void SetState_Angle(double argValue);

        /// <summary>
        /// The text and track members return COM interface pointers; Texts and Extension_Track take
        /// an int index that is not range-checked here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Text Text();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Text Texts(int argI);

        /// <summary>
        /// As the last slot, this is the only position after which a new member can be added
        /// without moving any existing slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Track Extension_Track(int argI);
    }
}
