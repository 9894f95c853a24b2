/*
 * Declares a COM interface that lets .NET code call a native split-plane object through its
 * IUnknown-based vtable, with the order of the members here taken as the order of the slots. Many
 * members come as GetState_/SetState_ pairs that read or write one property of the native object.
 * Flags cross the boundary as single bytes, linked board objects as interface pointers, and
 * rectangles and segments as value structs. Every member is only a declaration, so all behaviour
 * belongs to the native object behind the pointer, and the managed side adds no checks of its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Guid = System.Guid;
namespace RT_PCB
{
  /// <summary>
  /// The runtime uses this GUID as the interface identifier when it queries the native object. If
  /// it does not match what the object supports, casting to this interface fails with
  /// InvalidCastException.
  /// </summary>
  [Guid("82C47BE7-7BB4-4d2a-9E85-BCDAE1C0A632")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_SplitPlane : IPCB_Group, IPCB_Primitive
  {
    /// <summary>
    /// An interface-typed return is marshalled as a COM pointer and wrapped in a runtime callable
    /// wrapper, so a null native pointer comes back as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();

    /// <summary>
    /// UnmanagedType.I1 marshals the bool as one byte, and any nonzero byte reads as true. The
    /// default four-byte Win32 BOOL would not match a one-byte native value, so every bool
    /// parameter and return in this interface carries this attribute.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// argIndex is passed to the native side unchanged, and no range check happens on the managed
    /// side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argIndex);

    /// <summary>
    /// Takes the same index as GetState_InSelectionMemory, with the new flag as the second
    /// argument.
    /// </summary>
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
    /// The board is handed over as an interface pointer, so the native object receives a reference
    /// to the caller's board, not a copy.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

    void SetState_Layer(TV6_Layer argLayer);

    /// <summary>
    /// Strings returned without MarshalAs use the COM default, a BSTR. The marshaller copies it
    /// into a managed string and frees the native buffer.
    /// </summary>
    string GetState_ObjectIDString();

    string GetState_Identifier();

    string GetState_DescriptorString();

    string GetState_DetailString();

    string GetState_UniqueId();

    string GetState_Handle();

    /// <summary>
    /// [In] marshals the string into the call only, and nothing is copied back to the caller.
    /// </summary>
    void SetState_UniqueID([In] string argValue);

    /// <summary>
    /// The index crosses as an unsigned 16-bit value, limited to 0 through 65535.
    /// </summary>
    ushort GetState_Index();

    void SetState_Index(ushort argIndex);

    /// <summary>
    /// Unlike GetState_Index, this value is a signed 32-bit int.
    /// </summary>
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
    /// The address comes back as a bare IntPtr, which the runtime does not reference-count. It
    /// carries no lifetime guarantee of its own.
    /// </summary>
    IntPtr I_ObjectAddress();

    /// <summary>
    /// TCoordRect is returned by value, so its managed layout must match the native struct field
    /// for field.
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

    /// <summary>
    /// Coordinates cross as plain 32-bit ints and keep whatever units the native side uses.
    /// </summary>
    void MoveByXY(int argX, int argY);

    void MoveToXY(int argX, int argY);

    /// <summary>
    /// The angle crosses as a double.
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
    /// A StringBuilder marshalled as LPWStr becomes a UTF-16 buffer that the native side writes
    /// into. Its size comes from the builder's Capacity, so the caller must reserve enough capacity
    /// before the call.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

    int RequiredParamterSpace();

    void SetState_V7Layer(Basic.TV7_Layer argL);

    Basic.TV7_Layer GetState_V7Layer();

    Basic.TCoordRect BoundingRectangleChildren();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// All eight arguments are passed by value in this order. The floats cross as 4-byte singles
    /// and the color as an unsigned 32-bit int.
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
    /// The object is selected by a position plus an object id, and the result is an interface
    /// pointer that may be null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

    /// <summary>
    /// The count is taken over a TObjectSet, while GetPrimitiveAt filters on a single TObjectId.
    /// </summary>
    int GetPrimitiveCount(TObjectSet argObjectSet);

    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();

    [return: MarshalAs(UnmanagedType.I1)]
    bool FastSetState_XSizeYSize();

    void SetState_LayersUsedArray();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_GroupIterator GroupIterator_Create();

    /// <summary>
    /// The iterator is passed by ref, so the native side receives the address of the caller's
    /// variable and can overwrite it. After the call, the caller's variable holds whatever the
    /// native side left there.
    /// </summary>
    void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

    /// <summary>
    /// The primitive is passed as an interface pointer, and both the group and the caller then
    /// refer to the same native object.
    /// </summary>
    void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

    void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive ReplicateWithChildren();

    /// <summary>
    /// The area crosses as a double, while the other size and location values in this interface are
    /// ints.
    /// </summary>
    double GetState_AreaSize();

    int GetState_PointCount();

    /// <summary>
    /// TPolySegment is returned by value, so changing the returned struct does not change the plane
    /// until it is written back with SetState_Segments.
    /// </summary>
    TPolySegment GetState_Segments(int argI);

    void SetState_AreaSize(double argValue);

    void SetState_PointCount(int argValue);

    /// <summary>
    /// Writes the whole struct for segment argI, replacing the stored segment in a single call.
    /// </summary>
    void SetState_Segments(int argI, TPolySegment argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_HitPrimitive([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

    [return: MarshalAs(UnmanagedType.I1)]
    bool PrimitiveInsidePoly([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize_IPCB_SplitPlane();

    [return: MarshalAs(UnmanagedType.I1)]
    bool AcceptsLayer(TV6_Layer argLayer);

    /// <summary>
    /// The hit point uses the same integer coordinates as MoveToXY and GetState_XLocation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool PointInPolygon(int argHitX, int argHitY);

    Basic.TCoordRect xBoundingRectangle();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_StrictHitTest(int argHitX, int argHitY);

    /// <summary>
    /// The distance is a signed int passed through unchanged.
    /// </summary>
    void GrowPolyshape(int argDist);

    /// <summary>
    /// Takes an explicit pivot point, while RotateBy takes only the angle.
    /// </summary>
    void RotateAroundXY(int argX, int argY, double argngle);

    void Pour();

    void RemovePour();

    void SetState_RemoveDead([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_RemoveDead();

    void SetState_RemoveIslandsByArea([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_RemoveIslandsByArea();

    /// <summary>
    /// The island threshold is a double, while the neck-width threshold below is an int.
    /// </summary>
    void SetState_IslandAreaThreshold(double argValue);

    double GetState_IslandAreaThreshold();

    void SetState_RemoveNarrowNecks([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_RemoveNarrowNecks();

    void SetState_NeckWidthThreshold(int argValue);

    int GetState_NeckWidthThreshold();

    /// <summary>
    /// The value crosses as a plain int with no range check on the managed side.
    /// </summary>
    void SetState_ArcApproximation(int argValue);

    int GetState_ArcApproximation();

    void SetState_OptimalVoidRotation([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_OptimalVoidRotation();

    /// <summary>
    /// Returns the region as an interface pointer wrapped like the other object returns, and null
    /// if the native side returns none.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Region GetNegativeRegion();
  }
}
