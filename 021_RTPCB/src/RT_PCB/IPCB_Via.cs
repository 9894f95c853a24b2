/*
 * Declares the COM-visible contract through which managed code reads and changes a via owned by
 * the native PCB engine. It covers board and layer links, selection and flag state, and links to a
 * net, component, polygon, coordinate or dimension. It also covers geometry operations and via
 * data such as mode, location, layer span, hole, size and tolerances. Nothing is implemented here;
 * the runtime's COM interop forwards each call to the native object through its vtable. Most state
 * comes as GetState_/SetState_ pairs, and every bool is marshaled as a single byte.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
  /// <summary>
  /// The GUID is the interface ID matched by QueryInterface, and InterfaceIsIUnknown means the
  /// vtable has no IDispatch slots. Slots therefore follow member order exactly, and COM interop
  /// builds them only from the members declared in this interface. Adding, removing or reordering
  /// any member below shifts every later slot, so calls would reach a different native function.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("D4DCD79A-4CD5-405D-B567-83C7E0E04F07")]
  public interface IPCB_Via : IPCB_Primitive
  {
    /// <summary>
    /// UnmanagedType.Interface hands back a COM interface pointer wrapped by the runtime, so the
    /// caller gets a proxy to the native board rather than a managed copy of it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();

    /// <summary>
    /// UnmanagedType.I1 makes the bool a single byte, where COM interop would otherwise expect a
    /// two-byte VARIANT_BOOL. Every bool return and argument in this interface carries it, and
    /// leaving it off one member would make that value be read with the wrong width.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// The flag is addressed by argIndex; nothing in this declaration limits the index, so the
    /// accepted range is whatever the native side allows.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argIndex);

    void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag();

    void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Each getter sits directly before its setter, and that pairing is part of the slot layout. A
    /// new flag has to be placed where the native declaration places it, not merely next to similar
    /// names.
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
    /// Unlike the flags above it, this one has no setter slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();

    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

    void SetState_Layer(TV6_Layer argLayer);

    /// <summary>
    /// Strings without a MarshalAs attribute use COM's default, a BSTR, which the runtime copies
    /// into a managed string and then frees.
    /// </summary>
    string GetState_ObjectIDString();

    string GetState_Identifier();

    string GetState_DescriptorString();

    string GetState_DetailString();

    string GetState_UniqueId();

    string GetState_Handle();

    /// <summary>
    /// [In] makes the string flow only into the native call; nothing the callee does to it is
    /// copied back.
    /// </summary>
    void SetState_UniqueID([In] string argValue);

    /// <summary>
    /// Index is an unsigned 16-bit value while UnionIndex is a 32-bit int; these widths must match
    /// the native signatures or arguments and results are read with the wrong size.
    /// </summary>
    ushort GetState_Index();

    void SetState_Index(ushort argIndex);

    int GetState_UnionIndex();

    void SetState_UnionIndex(int argValue);

    /// <summary>
    /// These plane and mask values come back as plain ints; the interface gives them no unit or
    /// range.
    /// </summary>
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
    /// The address comes back as a bare IntPtr, which holds no reference to the native object, so
    /// it stays meaningful only while that object exists.
    /// </summary>
    System.IntPtr I_ObjectAddress();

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
    /// The StringBuilder is marshaled as a UTF-16 buffer that the native side writes into and the
    /// runtime copies back. Its capacity fixes the buffer size, so it must be large enough before
    /// the call.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

    int RequiredParamterSpace();

    /// <summary>
    /// This pair uses Basic.TV7_Layer, a different type from the TV6_Layer taken by SetState_Layer
    /// and GetState_Layer above.
    /// </summary>
    void SetState_V7Layer(Basic.TV7_Layer argL);

    Basic.TV7_Layer GetState_V7Layer();

    Basic.TCoordRect BoundingRectangleChildren();

    /// <summary>
    /// The copy is returned as the base IPCB_Primitive. A C# cast to IPCB_Via makes the runtime
    /// call QueryInterface with this interface's GUID, and it throws InvalidCastException if the
    /// object does not support it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// All eight arguments travel by value in the order shown, with float as a 4-byte single and
    /// uint as an unsigned 32-bit value, matched to the native parameters position by position.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

    /// <summary>
    /// From here the members deal with pad mode, X and Y location, low and high layers, start and
    /// stop layer objects, hole, size per layer, cache and drill pair type.
    /// </summary>
    TPadMode GetState_Mode();

    int GetState_XLocation();

    int GetState_YLocation();

    /// <summary>
    /// Plane connection is keyed by TV6_Layer, while the size and shape members below are keyed by
    /// Basic.TV7_Layer, so callers need the right layer type for each.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsConnectedToPlane(TV6_Layer argLayer);

    Basic.TV7_Layer GetState_LowLayer();

    Basic.TV7_Layer GetState_HighLayer();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject GetState_StartLayer();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject GetState_StopLayer();

    int GetState_HoleSize();

    int GetState_Size();

    int GetState_SizeOnLayer(Basic.TV7_Layer argLayer);

    int GetState_StackSizeOnLayer(Basic.TV7_Layer argLayer);

    TShape GetState_ShapeOnLayer(Basic.TV7_Layer argLayer);

    TV7_PadCache GetState_Cache();

    TDrillLayerPairType GetState_DrillLayerPairType();

    void SetState_Mode(TPadMode argMode);

    void SetState_XLocation(int argX);

    void SetState_YLocation(int argY);

    void SetState_LowLayer(Basic.TV7_Layer argL);

    void SetState_HighLayer(Basic.TV7_Layer argL);

    void SetState_IsConnectedToPlane(TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_HoleSize(int argValue);

    void SetState_Size(int argSize);

    void SetState_SizeOnLayer(Basic.TV7_Layer argLayer, int argSize);

    void SetState_StackSizeOnLayer(Basic.TV7_Layer argLayer, int argSize);

    void SetState_Cache(TV7_PadCache argValue);

    void SetState_DrillLayerPairType(TDrillLayerPairType argValue);

    /// <summary>
    /// TPlaneConnectionStyle is a different type from the TPlaneConnectStyle returned by
    /// GetState_PowerPlaneConnectStyle.
    /// </summary>
    TPlaneConnectionStyle PlaneConnectionStyleForLayer(TV6_Layer argLayer);

    void RotateAroundXY(int argX, int argY, double argngle);

    [return: MarshalAs(UnmanagedType.I1)]
    bool IntersectLayer(Basic.TV7_Layer argLayer);

    /// <summary>
    /// The iterator comes back as a COM interface proxy, like the other object results here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator DefinitionLayerIterator();

    void ClearStackSizes();

    int GetState_Height();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_SolderMaskExpansionFromHoleEdge();

    void SetState_SolderMaskExpansionFromHoleEdge([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Positive and negative hole tolerances are separate int get/set pairs.
    /// </summary>
    int GetState_HolePositiveTolerance();

    void SetState_HolePositiveTolerance(int argValue);

    int GetState_HoleNegativeTolerance();

    void SetState_HoleNegativeTolerance(int argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_PadViaTemplateLink GetState_TemplateLink();

    /// <summary>
    /// This is the last vtable slot, so members appended after it leave every earlier slot where it
    /// is.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsBackdrill();
  }
}
