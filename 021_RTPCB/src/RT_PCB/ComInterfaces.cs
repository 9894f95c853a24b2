// This file contains the .NET references needed in order to interact with the COM interfaces.

using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
  /// <summary>
  /// The interface is bound as IUnknown only, so the runtime calls each method through the native
  /// vtable slot that matches its position in this list. Reordering, removing or inserting a member
  /// shifts every later slot and sends calls to the wrong native function. .NET COM interop does
  /// not lay out inherited interface members in a derived interface's vtable, so the members of the
  /// listed base interfaces are declared here again, in slot order. The Guid is the interface ID
  /// the runtime asks the native object for.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("9812F876-C979-4E79-B845-84668342D5D9")]
  public interface IPCB_SplitPlaneRegion: IPCB_Region, IPCB_Primitive
  {
    /// <summary>
    /// Marking the return as Interface makes the runtime wrap the returned COM pointer in a
    /// runtime-callable wrapper typed as IPCB_Board, rather than handing back a raw pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board ();
    TObjectId GetState_ObjectID ();
    TV6_Layer GetState_Layer ();
    /// <summary>
    /// I1 marshals the bool as a single byte. Without it, the default bool marshaling is a
    /// four-byte Win32 BOOL, which would not match a one-byte native value. Every bool return and
    /// parameter in both interfaces carries the same attribute.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected ();
    void SetState_Selected ([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute ();
    void SetState_IsPreRoute ([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory (Int32 argIndex);
    void SetState_InSelectionMemory (Int32 argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag ();
    void SetState_PadCacheRobotFlag ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled ();
    void SetState_Enabled ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_Direct ();
    void SetState_Enabled_Direct ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vNet ();
    void SetState_Enabled_vNet ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon ();
    void SetState_Enabled_vPolygon ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vComponent ();
    void SetState_Enabled_vComponent ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate ();
    void SetState_Enabled_vCoordinate ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vDimension ();
    void SetState_Enabled_vDimension ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Used ();
    void SetState_Used ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCError ();
    void SetState_DRCError ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag1 ();
    void SetState_MiscFlag1 ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag2 ();
    void SetState_MiscFlag2 ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag3 ();
    void SetState_MiscFlag3 ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw ();
    void SetState_EnableDraw ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Moveable ();
    void SetState_Moveable ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_UserRouted ();
    void SetState_UserRouted ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_TearDrop ();
    void SetState_TearDrop ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting ();
    void SetState_IsTenting ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Top ();
    void SetState_IsTenting_Top ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom ();
    void SetState_IsTenting_Bottom ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top ();
    void SetState_IsTestPoint_Top ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom ();
    void SetState_IsTestPoint_Bottom ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top ();
    void SetState_IsAssyTestPoint_Top ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom ();
    void SetState_IsAssyTestPoint_Bottom ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsKeepout ();
    void SetState_IsKeepout ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit ();
    void SetState_AllowGlobalEdit ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PolygonOutline ();
    void SetState_PolygonOutline ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InBoard ();
    void SetState_InBoard ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InPolygon ();
    void SetState_InPolygon ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InComponent ();
    void SetState_InComponent ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InNet ();
    void SetState_InNet ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InCoordinate ();
    void SetState_InCoordinate ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InDimension ();
    void SetState_InDimension ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DrawAsPreview ();
    void SetState_DrawAsPreview ([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim ();
    /// <summary>
    /// The board and layer setters sit here, far from their getters near the top; position fixes
    /// the vtable slot, so they cannot be moved beside them.
    /// </summary>
    void SetState_Board ([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    void SetState_Layer (TV6_Layer argLayer);
    /// <summary>
    /// String returns carry no MarshalAs, so COM interop uses its default for interface methods, a
    /// BSTR that the runtime copies into a managed string.
    /// </summary>
    string GetState_ObjectIDString ();
    string GetState_Identifier ();
    string GetState_DescriptorString ();
    string GetState_DetailString ();
    string GetState_UniqueId ();
    string GetState_Handle ();
    /// <summary>
    /// [In] marks the string as passed one way only; changes made by the native side are not copied
    /// back.
    /// </summary>
    void SetState_UniqueID ([In] string argValue);
    /// <summary>
    /// Index is a 16-bit unsigned value (0 to 65535), while UnionIndex below is a signed Int32, so
    /// values do not move between them without a range check.
    /// </summary>
    UInt16 GetState_Index ();
    void SetState_Index (UInt16 argIndex);
    Int32 GetState_UnionIndex ();
    void SetState_UnionIndex (Int32 argValue);
    /// <summary>
    /// These plane and mask values are read-only here: each returns an enum or Int32 with no
    /// matching setter in this interface.
    /// </summary>
    TPlaneConnectStyle GetState_PowerPlaneConnectStyle ();
    Int32 GetState_ReliefConductorWidth ();
    Int32 GetState_ReliefEntries ();
    Int32 GetState_ReliefAirGap ();
    Int32 GetState_PasteMaskExpansion ();
    Int32 GetState_SolderMaskExpansion ();
    Int32 GetState_PowerPlaneClearance ();
    Int32 GetState_PowerPlaneReliefExpansion ();
    /// <summary>
    /// Each of these returns an owning object as a wrapped COM interface; the matching setters come
    /// after GetState_ViewableObjectID rather than beside their getters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Net GetState_Net ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Component GetState_Component ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Polygon GetState_Polygon ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Coordinate GetState_Coordinate ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Dimension GetState_Dimension ();
    TViewableObjectID GetState_ViewableObjectID ();
    void SetState_Net ([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
    void SetState_Component ([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
    void SetState_Polygon ([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
    void SetState_Coordinate ([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
    void SetState_Dimension ([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
    /// <summary>
    /// The address comes back as a bare IntPtr with no wrapper or reference counting, so to managed
    /// code it is only a number and cannot be used to call members.
    /// </summary>
    IntPtr I_ObjectAddress ();
    /// <summary>
    /// TCoordRect comes from the Basic namespace and is returned by value; the three variants
    /// return separate rectangles for plain, selection and painting use.
    /// </summary>
    Basic.TCoordRect BoundingRectangle ();
    Basic.TCoordRect BoundingRectangleForSelection ();
    Basic.TCoordRect BoundingRectangleForPainting ();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsHidden ();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive ();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable (TAdvPCBFileFormatVersion argVer);
    void MoveByXY (Int32 argX, Int32 argY);
    void MoveToXY (Int32 argX, Int32 argY);
    void RotateBy (Double argngle);
    void FlipXY (Int32 argxis, TMirrorOperation argMirrOp);
    void Mirror (Int32 argxis, TMirrorOperation argMirrOp);
    void SwapLayerPairs ();
    void GraphicallyInvalidate ();
    void BeginModify ();
    void EndModify ();
    void CancelModify ();
    /// <summary>
    /// The StringBuilder is marshaled as a caller-allocated UTF-16 buffer that the native side
    /// fills and the runtime copies back. Its size comes from the builder's capacity, so the
    /// capacity must be large enough before the call.
    /// </summary>
    void Export_ToParameters ([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    Int32 RequiredParamterSpace ();
    void SetState_V7Layer (Basic.TV7_Layer argL);
    Basic.TV7_Layer GetState_V7Layer ();
    Basic.TCoordRect BoundingRectangleChildren ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate ();
    /// <summary>
    /// Eight arguments in fixed order: a one-byte enable flag, a 32-bit unsigned colour, then a mix
    /// of Single and Int32 values; the Single parameters need an explicit cast from Double.
    /// </summary>
    void SetState_Preview ([MarshalAs(UnmanagedType.I1)] bool argEnable,
        UInt32 argColor,
        Single argOpacity,
        Int32 argz,
        Int32 argHeight,
        Single argsx,
        Single argsy,
        Single argSZ);
    TRegionKind GetState_Kind ();
    void SetState_Kind (TRegionKind argValue);
    String GetState_Name ();
    void SetState_Name (String argValue);
    /// <summary>
    /// Area is returned as Int64. A product of Int32 lengths can exceed Int32: 100000 by 100000
    /// gives 10,000,000,000, well past 2,147,483,647.
    /// </summary>
    Int64 GetState_Area ();
    void SetState_CavityHeight (Int32 argValue);
    Int32 GetState_CavityHeight ();
    /// <summary>
    /// The region's shape is exposed two ways: as one geometric polygon, or as a main contour plus
    /// separately fetched holes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_GeometricPolygon GetGeometricPolygon ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Contour GetMainContour ();
    /// <summary>
    /// GetHoleCount and GetHole form a count plus an indexed accessor, so holes are read one at a
    /// time through the Int32 index.
    /// </summary>
    Int32 GetHoleCount ();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Contour GetHole (Int32 argI);
    /// <summary>
    /// Both shape setters take interface pointers, marshaled the same way as the getters' results.
    /// </summary>
    void SetOutlineContour ([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);
    void SetGeometricPolygon ([MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon);
    /// <summary>
    /// RotateAroundXY takes the pivot as Int32 coordinates plus a Double angle, whereas RotateBy
    /// takes the angle alone.
    /// </summary>
    void RotateAroundXY (Int32 argX, Int32 argY, Double argngle);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSimpleRegion ();
    /// <summary>
    /// The split plane getter and setter fill the last two slots of this interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_SplitPlane GetState_SplitPlane ();
    void SetState_SplitPlane ([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argValue);
  }
  /// <summary>
  /// A separate interface with its own Guid and no base interfaces, so its vtable starts with
  /// GetState_Cache and follows the listed order exactly.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("5E1CF6BD-6481-4039-86C4-5323131A9EB6")]
  public interface IPCB_StackObject
  {
    /// <summary>
    /// TV7_PadCache is passed and returned by value through this getter and setter; InvalidateCache
    /// further down is a separate call.
    /// </summary>
    TV7_PadCache GetState_Cache ();
    void SetState_Cache (TV7_PadCache argValue);
    TPadMode GetState_Mode ();
    Int32 GetState_XLocation ();
    Int32 GetState_YLocation ();
    /// <summary>
    /// The mode and location setters follow all three getters instead of pairing with each one, and
    /// that order is what fixes their slots.
    /// </summary>
    void SetState_Mode (TPadMode argMode);
    void SetState_XLocation (Int32 argX);
    void SetState_YLocation (Int32 argY);
    /// <summary>
    /// Positive and negative hole tolerances are two independent Int32 values, each with its own
    /// getter and setter.
    /// </summary>
    Int32 GetState_HolePositiveTolerance ();
    void SetState_HolePositiveTolerance (Int32 argValue);
    Int32 GetState_HoleNegativeTolerance ();
    void SetState_HoleNegativeTolerance (Int32 argValue);
    /// <summary>
    /// The template link has a getter only; no setter for it is declared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_PadViaTemplateLink GetState_TemplateLink ();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_SolderMaskExpansionFromHoleEdge ();
    void SetState_SolderMaskExpansionFromHoleEdge ([MarshalAs(UnmanagedType.I1)] bool argValue);
    /// <summary>
    /// HoleSize is a plain Int32, with a getter and setter next to each other.
    /// </summary>
    Int32 GetState_HoleSize ();
    void SetState_HoleSize (Int32 argValue);
    void InvalidateCache ();
    /// <summary>
    /// Returns the layer stack as a wrapped COM interface, the final slot of this interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerStack GetLayerStack ();
  }
}
