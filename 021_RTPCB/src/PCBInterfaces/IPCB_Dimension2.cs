/*
 * Declares the COM vtable through which managed code reads and drives a native dimension object
 * placed on a board. Because the interface is IUnknown-based, the runtime maps each method to a
 * vtable slot by declaration order. The members therefore run as one flat list: general primitive
 * state first, then child-group handling, then the dimension's own text, arrow, extension-line,
 * reference and font settings. Most getters have a matching setter. Booleans, strings and
 * interface pointers are converted on every call as the attribute on each signature directs, and
 * nothing in the declaration holds state or checks arguments.
 */
namespace PCBInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// The GUID is the identity QueryInterface asks for, so changing it, or adding, removing or
    /// reordering any member below, breaks the binary agreement with the native object.
    /// InterfaceIsIUnknown means no IDispatch slots come before these methods. COM interop builds
    /// the vtable only from the members declared in this body, not from the listed base interfaces,
    /// so every slot the native object exposes has to be declared here in native order.
    /// </summary>
    [ComVisible(true), Guid("FE60863A-109E-47E5-AB7D-6A199E635E7D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Dimension2 : RT_PCB.IPCB_Dimension, RT_PCB.IPCB_Group, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// UnmanagedType.Interface passes the board as a COM interface pointer that the runtime
        /// wraps for managed use; a null pointer from the native side comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();
        RT_PCB.TObjectId GetState_ObjectID();
        /// <summary>
        /// This V6 layer accessor and the V7 pair further down are separate slots, and this
        /// interface does not tie one to the other.
        /// </summary>
        RT_PCB.TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals each of these booleans as a single byte, with zero meaning false and any
        /// nonzero byte read as true. Without it, COM interop would use the two-byte VARIANT_BOOL
        /// and read or write the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The selection-memory flag is held per slot, and argIndex picks the slot; no range is
        /// checked on this side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Besides plain Enabled, there is a Direct variant and one per owner kind (net, polygon,
        /// component, coordinate, dimension). Each has its own getter and setter, and the interface
        /// does not state how they combine.
        /// </summary>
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
        /// <summary>
        /// This value is read only; there is no matching setter anywhere in this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// The board and layer setters sit here, far from their getters near the top, because in an
        /// IUnknown interface the position, not the name, decides which native slot is called.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void SetState_Layer(RT_PCB.TV6_Layer argLayer);
        /// <summary>
        /// Strings without MarshalAs in a COM interface default to BSTR, so returned text is
        /// allocated natively and freed by the marshaller once it has been copied into a managed
        /// string.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] marks the ID as input only, so nothing the callee does to the buffer flows back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is an unsigned 16-bit value running from 0 to 65535, so a wider managed int
        /// has to be narrowed before it is passed to SetState_Index.
        /// </summary>
        UInt16 GetState_Index();
        void SetState_Index(UInt16 argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        /// <summary>
        /// The plane-connection, relief and mask-expansion values have getters only in this
        /// interface.
        /// </summary>
        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        int GetState_ReliefConductorWidth();
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();
        /// <summary>
        /// Each owner getter returns a COM interface pointer, or null when the native side returns
        /// none. The matching setters follow after GetState_ViewableObjectID, again because slot
        /// order follows native order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Polygon GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Coordinate GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();
        RT_PCB.TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
        /// <summary>
        /// This returns a bare pointer that the runtime does not reference-count, so it stays
        /// meaningful only while the native object is kept alive by other means.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// Three bounding rectangles are offered here, for general, selection and painting use, and
        /// BoundingRectangleChildren further down adds a fourth. Each one is a separate native
        /// call.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// RotateBy takes a double angle, while RotateAroundXY further down adds an explicit centre
        /// point.
        /// </summary>
        void RotateBy(double argngle);
        void FlipXY(int argxis, RT_PCB.TMirrorOperation argMirrOp);
        void Mirror(int argxis, RT_PCB.TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is marshalled as a caller-allocated wide-character buffer that the
        /// native code writes into. Because the callee cannot grow it, its Capacity must already be
        /// large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        /// <summary>
        /// This V7 layer pair is declared apart from the V6 pair near the top, and the two use
        /// different layer types.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate();
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        int GetState_XLocation();
        int GetState_YLocation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PrimitiveLock();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerUsed(RT_PCB.TV6_Layer argL);
        void SetState_XLocation(int argX);
        void SetState_YLocation(int argY);
        void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LayerUsed(RT_PCB.TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The members from here to ReplicateWithChildren manage child primitives held by this
        /// object as a group.
        /// </summary>
        void FreePrimitives();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetPrimitiveAt(int argI, RT_PCB.TObjectId argObjectId);
        int GetPrimitiveCount(RT_PCB.TObjectSet argObjectSet);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();
        void SetState_LayersUsedArray();
        /// <summary>
        /// GroupIterator_Create returns a new iterator pointer that is handed back to
        /// GroupIterator_Destroy when iteration is done.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_GroupIterator GroupIterator_Create();
        /// <summary>
        /// The iterator is passed by ref, so it is marshalled as a pointer to the caller's variable
        /// and the callee can overwrite that variable.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref RT_PCB.IPCB_GroupIterator argIterator);
        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPCBObject);
        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPCBObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive ReplicateWithChildren();
        /// <summary>
        /// Dimension-specific state starts here. First come getters for kind, text placement and
        /// format, arrows, extension lines, references and font. Then come setters in the same
        /// order, except for the reference count, which has no setter.
        /// </summary>
        RT_PCB.TDimensionKind GetState_DimensionKind();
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
        RT_PCB.TDimensionTextPosition GetState_TextPosition();
        int GetState_TextGap();
        string GetState_TextFormat();
        RT_PCB.TDimensionUnit GetState_TextDimensionUnit();
        int GetState_TextPrecision();
        string GetState_TextPrefix();
        string GetState_TextSuffix();
        /// <summary>
        /// TextValue is a single-precision float, unlike the int fields around it, so it holds
        /// about seven significant digits.
        /// </summary>
        float GetState_TextValue();
        int GetState_ArrowSize();
        int GetState_ArrowLineWidth();
        int GetState_ArrowLength();
        RT_PCB.TDimensionArrowPosition GetState_ArrowPosition();
        int GetState_ExtensionOffset();
        int GetState_ExtensionLineWidth();
        int GetState_ExtensionPickGap();
        RT_PCB.TUnitStyle GetState_Style();
        /// <summary>
        /// References are read one at a time by argI, and GetState_References_Count gives how many
        /// there are; no bounds are checked on this side.
        /// </summary>
        RT_PCB.TDimensionReference GetState_References(int argI);
        int GetState_References_Count();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseTTFonts();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Bold();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Italic();
        /// <summary>
        /// FontName works alongside UseTTFonts, Bold and Italic as separate values, each with its
        /// own getter and setter.
        /// </summary>
        string GetState_FontName();
        void SetState_DimensionKind(RT_PCB.TDimensionKind argValue);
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
        void SetState_TextPosition(RT_PCB.TDimensionTextPosition argValue);
        void SetState_TextGap(int argValue);
        void SetState_TextFormat(string argValue);
        void SetState_TextDimensionUnit(RT_PCB.TDimensionUnit argValue);
        void SetState_TextPrecision(int argValue);
        void SetState_TextPrefix(string argValue);
        void SetState_TextSuffix(string argValue);
        void SetState_TextValue(float argValue);
        void SetState_ArrowSize(int argValue);
        void SetState_ArrowLineWidth(int argValue);
        void SetState_ArrowLength(int argValue);
        void SetState_ArrowPosition(RT_PCB.TDimensionArrowPosition argValue);
        void SetState_ExtensionOffset(int argValue);
        void SetState_ExtensionLineWidth(int argValue);
        void SetState_ExtensionPickGap(int argValue);
        void SetState_Style(RT_PCB.TUnitStyle argValue);
        /// <summary>
        /// This setter writes one reference by index. Growing or shrinking the list goes through
        /// References_Add, References_Delete and References_DeleteLast below.
        /// </summary>
        void SetState_References(int argI, RT_PCB.TDimensionReference argValue);
        void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);
        void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);
        void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);
        void SetState_FontName(string argFontName);
        void MoveTextByXY(int argX, int argY);
        void MoveTextToXY(int argX, int argY);
        /// <summary>
        /// The angle is a double, like the one RotateBy takes, but here the rotation is about the
        /// given point rather than one chosen natively.
        /// </summary>
        void RotateAroundXY(int argX, int argY, double argngle);
        void References_Add(RT_PCB.TDimensionReference argr);
        void References_Delete(int argIndex);
        void References_DeleteLast();
        /// <summary>
        /// IndexOf takes both a primitive and an int, so a lookup is not keyed on the primitive
        /// alone.
        /// </summary>
        int References_IndexOf([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP, int argIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool References_Validate();
        void ResetPrefixIfNeeded();
        /// <summary>
        /// RebuildTTFPoly is a boolean flag with its own getter and setter, marshalled as one byte
        /// like the others.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RebuildTTFPoly();
        void SetState_RebuildTTFPoly([MarshalAs(UnmanagedType.I1)] bool argNewValue);
        void State_ForceChange();
    }
}
