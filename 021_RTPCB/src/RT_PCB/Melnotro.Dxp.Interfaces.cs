/*
 * Declares the COM interop interfaces that managed code uses to drive native PCB objects: a group,
 * a group comparison result, and an iterator over the objects a group holds. Every interface is
 * IUnknown-based, so each call is dispatched by the member's position in declaration order.
 * Reordering, inserting or deleting any member, including a DoNotUse placeholder, sends that call
 * and every later one to the wrong native slot. Booleans cross as one-byte values and related
 * objects cross as interface pointers. IPCB_Group.GroupIterator_Create hands out an
 * IPCB_GroupIterator, which is passed back by reference to GroupIterator_Destroy.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Lifetime;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB {
// =================================================================================================
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4CBAA5E0-972B-4FC0-B963-0E151B22E73C")]
public interface IPCB_Group : IPCB_Primitive {
    /// <summary>
    /// IPCB_Group derives from IPCB_Primitive, but COM interop builds a vtable only from an
    /// interface's own declarations. The members below therefore make up this interface's full slot
    /// list in native order, and this first one takes the slot right after the three IUnknown
    /// methods.
    /// </summary>
    [return:MarshalAs(UnmanagedType.Interface)]                    IPCB_Board GetState_Board();
    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();
    /// <summary>
    /// UnmanagedType.I1 makes each bool cross as a single byte, where zero reads as false and any
    /// nonzero byte as true. Without it, the COM interface default would marshal a two-byte
    /// VARIANT_BOOL, and the native side would read a value of the wrong width.
    /// </summary>
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Selected();
                                                                   void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsPreRoute();
                                                                   void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
    /// <summary>
    /// The index is passed by value and unchecked on the managed side, so its valid range is
    /// whatever the native implementation accepts.
    /// </summary>
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_InSelectionMemory(int argIndex);
                                                                   void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_PadCacheRobotFlag();
                                                                   void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled();
                                                                   void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_Direct();
                                                                   void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_vNet();
                                                                   void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_vPolygon();
                                                                   void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_vComponent();
                                                                   void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_vCoordinate();
                                                                   void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Enabled_vDimension();
                                                                   void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Used();
                                                                   void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_DRCError();
                                                                   void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_MiscFlag1();
                                                                   void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_MiscFlag2();
                                                                   void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_MiscFlag3();
                                                                   void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_EnableDraw();
                                                                   void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_Moveable();
                                                                   void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_UserRouted();
                                                                   void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_TearDrop();
                                                                   void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsTenting();
                                                                   void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsTenting_Top();
                                                                   void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsTenting_Bottom();
                                                                   void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsTestPoint_Top();
                                                                   void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsTestPoint_Bottom();
                                                                   void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsAssyTestPoint_Top();
                                                                   void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsAssyTestPoint_Bottom();
                                                                   void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_IsKeepout();
                                                                   void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_AllowGlobalEdit();
                                                                   void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_PolygonOutline();
                                                                   void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_InBoard();
                                                                   void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                           bool GetState_InPolygon();
                                                                   void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_InComponent();
                                                                   void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_InNet();
                                                                   void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_InCoordinate();
                                                                   void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_InDimension();
                                                                   void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_DrawAsPreview();
                                                                   void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return:MarshalAs(UnmanagedType.I1)]                          bool GetState_IsElectricalPrim();
                                                                   /// <summary>
                                                                   /// SetState_Board and SetState_Layer sit far from
                                                                   /// GetState_Board and GetState_Layer. Their position
                                                                   /// here, not the name pairing, decides which native
                                                                   /// slot each setter reaches, so moving them next to
                                                                   /// their getters would change dispatch.
                                                                   /// </summary>
                                                                   void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
                                                                   void SetState_Layer(TV6_Layer argLayer);
/// <summary>
/// A string returned without a MarshalAs attribute uses the COM default of BSTR. The marshaller
/// copies the text into a managed string and frees the native BSTR. A null BSTR comes back as a
/// null string.
/// </summary>
string GetState_ObjectIDString();
string GetState_Identifier();
string GetState_DescriptorString();
string GetState_DetailString();
string GetState_UniqueId();
string GetState_Handle();
                                                                   /// <summary>
                                                                   /// [In] limits marshalling to the caller-to-native
                                                                   /// direction. The managed string is sent as a BSTR,
                                                                   /// and nothing the native side does to that buffer is
                                                                   /// copied back.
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
    /// <summary>
    /// Each related-object getter wraps the returned interface pointer in a runtime callable
    /// wrapper. A null native pointer arrives as a null managed reference, so callers must check
    /// before using the result.
    /// </summary>
    [return:MarshalAs(UnmanagedType.Interface)]                     IPCB_Net GetState_Net();
    [return:MarshalAs(UnmanagedType.Interface)]                     IPCB_Component GetState_Component();
    [return:MarshalAs(UnmanagedType.Interface)]                     IPCB_Polygon GetState_Polygon();
    [return:MarshalAs(UnmanagedType.Interface)]                     IPCB_Coordinate GetState_Coordinate();
    [return:MarshalAs(UnmanagedType.Interface)]                     IPCB_Dimension GetState_Dimension();
    TViewableObjectID GetState_ViewableObjectID();
                                                                   void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
                                                                   void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
                                                                   void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
                                                                   void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
                                                                   void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
/// <summary>
/// The native object's address comes back as a bare IntPtr. The runtime neither tracks nor keeps
/// alive what it points to, so the value is meaningful only while the native object exists.
/// </summary>
IntPtr I_ObjectAddress();
Basic.TCoordRect BoundingRectangle();
Basic.TCoordRect BoundingRectangleForSelection();
Basic.TCoordRect BoundingRectangleForPainting();
[return:MarshalAs(UnmanagedType.I1)]bool IsHidden();
[return:MarshalAs(UnmanagedType.I1)]bool IsFreePrimitive();
[return:MarshalAs(UnmanagedType.I1)]bool IsSaveable(TAdvPCBFileFormatVersion argVer);
void MoveByXY(int argX,int argY);
void MoveToXY(int argX,int argY);
void RotateBy(double argngle);
void FlipXY(int argxis,TMirrorOperation argMirrOp);
void Mirror(int argxis,TMirrorOperation argMirrOp);
void SwapLayerPairs();
void GraphicallyInvalidate();
void BeginModify();
void EndModify();
void CancelModify();
/// <summary>
/// With LPWStr, the StringBuilder is passed as a writable UTF-16 buffer sized from its Capacity.
/// After the call, the text up to the first null character is copied back. Capacity therefore has
/// to be set large enough for whatever the native side writes before making this call.
/// </summary>
void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
int RequiredParamterSpace();
void SetState_V7Layer(Basic.TV7_Layer argL);
Basic.TV7_Layer GetState_V7Layer();
Basic.TCoordRect BoundingRectangleChildren();
    [return:MarshalAs(UnmanagedType.Interface)] IPCB_Primitive Replicate();
/// <summary>
/// Apart from the one-byte bool, all eight arguments pass by value exactly as declared. Their types
/// and order must line up with the native signature, because no conversion or reordering happens in
/// between.
/// </summary>
void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable,uint argColor,float argOpacity,int argz,int argHeight,float argsx,float argsy,float argSZ);
int GetState_XLocation();
int GetState_YLocation();
[return:MarshalAs(UnmanagedType.I1)] bool GetState_PrimitiveLock();
[return:MarshalAs(UnmanagedType.I1)] bool GetState_LayerUsed(TV6_Layer argL);
void SetState_XLocation(int argX);
void SetState_YLocation(int argY);
void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);
void SetState_LayerUsed(TV6_Layer argL,[MarshalAs(UnmanagedType.I1)] bool argValue);
void FreePrimitives();
[return:MarshalAs(UnmanagedType.Interface)] IPCB_Primitive GetPrimitiveAt(int argI,TObjectId argObjectId);
int GetPrimitiveCount(TObjectSet argObjectSet);
    [return:MarshalAs(UnmanagedType.I1)] bool SetState_XSizeYSize();
    [return:MarshalAs(UnmanagedType.I1)] bool FastSetState_XSizeYSize();
void SetState_LayersUsedArray();
/// <summary>
/// The returned iterator is a managed wrapper around a native object. Dropping the managed
/// reference releases only the wrapper's COM reference and does not call GroupIterator_Destroy.
/// </summary>
[return:MarshalAs(UnmanagedType.Interface)]  IPCB_GroupIterator GroupIterator_Create();
/// <summary>
/// A ref interface parameter passes the address of the caller's interface pointer. The native code
/// may overwrite it, and when the call returns the caller's variable holds whatever pointer the
/// native side left, possibly null.
/// </summary>
void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
[return:MarshalAs(UnmanagedType.Interface)] IPCB_Primitive ReplicateWithChildren();
} // IPCB_Group
// =================================================================================================
// =================================================================================================
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D91AB1B0-5E03-4E1D-A102-3A51294B1FCC")]
public interface IPCB_GroupComparisionResult {
    /// <summary>
    /// These placeholders take and return nothing on the managed side. They exist so that each
    /// native slot has a declared member at its position. The number that ends each name matches
    /// its zero-based position among this interface's own members, running from 0 through 15 in the
    /// order shown.
    /// </summary>
    void DoNotUse_GetGroupFootprintsMatch_0();
    void DoNotUse_GetNumberOfCells_1();
    void DoNotUse_GetPrimitiveCountForLayer_2();
    void DoNotUse_GetPrimitiveDescriptorForLayer_3();
    void DoNotUse_GetPrimitiveForLayer_4();
    void DoNotUse_GetPrimitiveBoundingRectangleForLayer_5();
    void DoNotUse_GetPrimitiveCountForGraphicalObject_6();
    void DoNotUse_GetPrimitiveDescriptorForGraphicalObject_7();
    void DoNotUse_SetGroupHighlightLayer_8();
    void DoNotUse_GetPrimitiveForGraphicalObject_9();
    void DoNotUse_LayerContainsDifferences_10();
    void DoNotUse_SetInView_11();
    void DoNotUse_GetTotalLayerSet_12();
    void DoNotUse_GetPrimitiveHasDiffsForLayer_13();
    void DoNotUse_GetHasAttributeDifferencesAllLayers_14();
    void DoNotUse_GetPrimitiveCountForLayerOnlyVisual_15();
} // IPCB_GroupComparisionResult
/// <summary>
/// The vtable of IPCB_GroupIterator is built solely from the members declared here, whatever
/// IPCB_AbstractIterator declares. Its first member therefore occupies the first slot after
/// IUnknown.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("96B6A793-90BF-4036-95B1-D9FC96C783A1")]
public interface IPCB_GroupIterator : IPCB_AbstractIterator {
IntPtr I_ObjectAddress();
/// <summary>
/// The native object comes back wrapped as an interface, or as null when the native side returns a
/// null pointer.
/// </summary>
[return:MarshalAs(UnmanagedType.Interface)] IPCB_Primitive FirstPCBObject();
[return:MarshalAs(UnmanagedType.Interface)] IPCB_Primitive NextPCBObject();
void SetState_FilterAll();
void AddFilter_ObjectSet(TObjectSet argObjectSet);
/// <summary>
/// [In] ref passes a pointer to the caller's TV6_LayerSet without copying any changes back. The
/// struct's managed layout must match the native one field for field.
/// </summary>
void AddFilter_LayerSet([In] ref TV6_LayerSet argLayerSet);
/// <summary>
/// C# overloads become separate COM slots, so this overload and the one above take consecutive
/// positions. The compiler picks between them by argument type, and each pick is bound to its own
/// slot rather than to a shared native name.
/// </summary>
void AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
/// <summary>
/// This placeholder holds position 7 so that AddFilter_IPCB_LayerSet and every member after it keep
/// their native slots. Counting from zero: I_ObjectAddress is 0, FirstPCBObject 1, NextPCBObject 2,
/// SetState_FilterAll 3, AddFilter_ObjectSet 4, and the two AddFilter_LayerSet overloads 5 and 6.
/// That count agrees with the number in this placeholder's name.
/// </summary>
void DoNotUse_AddFilter_LayerSet_7();
/// <summary>
/// This takes the same argument type as the second AddFilter_LayerSet overload but is bound to a
/// different slot, so code written against one does not reach the other.
/// </summary>
void AddFilter_IPCB_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
/// <summary>
/// LPArray passes the address of the array's first element. This signature carries no element count
/// alongside it.
/// </summary>
void AddFilter_LayerSetA([MarshalAs(UnmanagedType.LPArray)] Basic.TV7_Layer[] argLayerSet);
/// <summary>
/// The four coordinates are plain ints passed by value in the order x1, y1, x2, y2. No
/// normalization happens here, so any ordering of the corners is left to the native side.
/// </summary>
void AddFilter_Area(int argx1,int argy1,int argx2,int argy2);
void AddFilter_AllLayers();
} // IPCB_GroupIterator
// =================================================================================================
}
