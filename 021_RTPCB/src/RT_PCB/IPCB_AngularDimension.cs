/*
 * Declares the COM interface through which managed code calls a native angular dimension object on
 * a PCB board. Calls go straight through the object's virtual table, so each declaration maps by
 * position to a native slot, and the attributes decide how each argument and result crosses the
 * boundary. The members are mostly GetState_/SetState_ accessors. The first block repeats the
 * general primitive and group members: board, layer, flags, ownership, movement, modification and
 * child iteration. A middle block adds the dimension's text, arrow, extension and reference
 * settings. The end adds radius and sector, plus accessors that return the text, arc and track
 * objects the dimension is built from.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identifier the native object is queried for, so it has to equal
    /// the one the native side implements. InterfaceIsIUnknown makes the runtime dispatch through
    /// an IUnknown-based vtable whose slot order follows the order of declaration here. Inserting,
    /// removing or reordering a member shifts every later slot and routes calls to the wrong native
    /// function. In .NET interop the members of the listed base interfaces add no slots to this
    /// vtable, which is why they are all declared again below.
    /// </summary>
    [ComVisible(true)]
    [Guid("7648EB99-25BC-4F2B-938A-E2351D691FE2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_AngularDimension : IPCB_Dimension, IPCB_Group, IPCB_Primitive
    {
        /// <summary>
        /// Interface marshalling wraps the returned native pointer in a runtime callable wrapper
        /// typed as IPCB_Board, and a null native pointer arrives as null; the same holds for every
        /// interface-typed result below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 carries the value as a single byte, zero for false and nonzero for true, instead of
        /// the two-byte VARIANT_BOOL that COM interfaces use by default. Every getter and setter
        /// carrying this attribute depends on the native side also using a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// Selection memory is addressed by an integer slot in argIndex; the interface itself
        /// imposes no range, so the valid indices are whatever the native object accepts.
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
        /// The board setter sits here, far from its getter at the top of the interface; that
        /// placement is part of the slot order, so it cannot be moved next to its getter without
        /// breaking dispatch.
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
        /// [In] limits marshalling to the caller-to-callee direction, so nothing the native side
        /// does to the buffer flows back into argValue.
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
        /// <summary>
        /// The namespace qualification binds this name to the interface in RT_PCB even if an
        /// imported namespace declares a type with the same name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
        /// <summary>
        /// The native address comes back as a bare IntPtr, with no wrapper and no reference count
        /// taken, so the value is only meaningful while the native object is alive and must not be
        /// treated as owning it.
        /// </summary>
        IntPtr I_ObjectAddress();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangleForSelection();
        TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The angle travels as a double while positions travel as ints; because arguments are read
        /// by position, each parameter type here must match the native signature exactly or the
        /// callee reads garbage.
        /// </summary>
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshalled as LPWStr is passed as a caller-owned wide-character buffer
        /// that the callee fills in place. The buffer is sized from the builder's capacity, so the
        /// capacity must be large enough before the call or the written text is cut short.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Eight arguments of mixed bool, uint, float and int types are pushed in this exact order;
        /// swapping two of the same type compiles fine but silently feeds values into the wrong
        /// native parameters.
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
        /// Both the position and the object kind are passed, so the lookup is made per index
        /// together with a TObjectId rather than by index alone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
        int GetPrimitiveCount(TObjectSet argObjectSet);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();
        void SetState_LayersUsedArray();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();
        /// <summary>
        /// The iterator is passed by ref, so whatever pointer the callee writes back replaces the
        /// caller's variable, including a null if the native side clears it.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive ReplicateWithChildren();
        /// <summary>
        /// From here on the members belong to the dimension layer: text placement and style, arrow
        /// and extension geometry, display units and precision, and the list of references the
        /// dimension measures.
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
        /// The measured value crosses as a 32-bit float, unlike the surrounding integer settings,
        /// so setting it through SetState_TextValue is also limited to float precision.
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
        /// References are addressed by integer position; GetState_References_Count gives how many
        /// exist, and each entry comes back as a TDimensionReference value rather than an interface
        /// wrapper.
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
        /// Setting a reference by index overwrites an existing slot, while References_Add below
        /// appends one; the two are separate native calls, and the count changes only through add
        /// and delete.
        /// </summary>
        void SetState_References(int argI, TDimensionReference argValue);
        void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);
        void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);
        void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);
        void SetState_FontName(string argFontName);
        void MoveTextByXY(int argX, int argY);
        void MoveTextToXY(int argX, int argY);
        /// <summary>
        /// The rotation centre is given explicitly as argX and argY, unlike RotateBy, which takes
        /// only the angle.
        /// </summary>
        void RotateAroundXY(int argX, int argY, double argngle);
        void References_Add(TDimensionReference argr);
        void References_Delete(int argIndex);
        void References_DeleteLast();
        /// <summary>
        /// The lookup takes both a primitive and an integer index and returns an int position,
        /// matching the integer indexing used by GetState_References and References_Delete.
        /// </summary>
        int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool References_Validate();
        void ResetPrefixIfNeeded();
        /// <summary>
        /// Radius and sector appear only in this angular interface, after every inherited dimension
        /// member, so they hold the last slots before the child-object accessors.
        /// </summary>
        int GetState_Radius();
        int GetState_Sector();
        void SetState_Radius(int argValue);
        void SetState_Sector(int argValue);
        /// <summary>
        /// Each of these accessors returns one of the dimension's component objects, the text, arc
        /// or track named by the accessor, as an interface wrapper. Calls made through that wrapper
        /// act on the native child object itself.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Text Text();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Arc Arc1();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Arc Arc2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Arrow1_Track1();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Arrow1_Track2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Arrow2_Track1();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Arrow2_Track2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Extension1_Track();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Extension2_Track();
    }
}
