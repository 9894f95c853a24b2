/*
 * Declares the managed view of a native COM interface for a board region, so .NET code can call
 * the native object through its vtable. The interface is InterfaceIsIUnknown, so each method takes
 * a vtable slot in declaration order after the three IUnknown slots. The interop layer builds
 * those slots only from members declared here, not from IPCB_Region or IPCB_Primitive, so moving,
 * inserting or removing a member shifts every later slot. Calls pass straight through with no
 * managed state or checks. Booleans cross as single bytes, and interface results come back as
 * runtime-callable wrappers.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
/// <summary>
/// The Guid is the IID sent to QueryInterface when a COM object is cast to this type. It must match
/// the native side, or the cast fails with InvalidCastException.
/// </summary>
[ComVisible(true),
Guid("342ED991-2EB6-479E-83AF-706CD4F2A261"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_BoardRegion : IPCB_Region, IPCB_Primitive
{
	/// <summary>
	/// UnmanagedType.Interface makes the marshaller wrap the returned pointer in a runtime-callable
	/// wrapper, and a null pointer comes back as null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Board GetState_Board();
	TObjectId GetState_ObjectID();
	TV6_Layer GetState_Layer();
	/// <summary>
	/// I1 marshals the bool as one byte, where any nonzero value reads as true, instead of the
	/// wider default form for bool. Dropping it would make the marshaller read the wrong width.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Selected();
	/// <summary>
	/// Bool parameters use the same one-byte form, so a setter writes a single byte for its flag.
	/// </summary>
	void SetState_Selected([MarshalAs(UnmanagedType.I1)]bool argb);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsPreRoute();
	void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]bool argb);
	/// <summary>
	/// argIndex goes to the native method unchanged, with no managed-side range check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InSelectionMemory(int argIndex);
	void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_PadCacheRobotFlag();
	void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled();
	void SetState_Enabled([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_Direct();
	void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_vNet();
	void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_vPolygon();
	void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_vComponent();
	void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_vCoordinate();
	void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Enabled_vDimension();
	void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Used();
	void SetState_Used([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DRCError();
	void SetState_DRCError([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_MiscFlag1();
	void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_MiscFlag2();
	void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_MiscFlag3();
	void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_EnableDraw();
	void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Moveable();
	void SetState_Moveable([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_UserRouted();
	void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_TearDrop();
	void SetState_TearDrop([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsTenting();
	void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsTenting_Top();
	void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsTenting_Bottom();
	void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsTestPoint_Top();
	void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsTestPoint_Bottom();
	void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsAssyTestPoint_Top();
	void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsAssyTestPoint_Bottom();
	void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsKeepout();
	void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AllowGlobalEdit();
	void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_PolygonOutline();
	void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InBoard();
	void SetState_InBoard([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InPolygon();
	void SetState_InPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InComponent();
	void SetState_InComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InNet();
	void SetState_InNet([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InCoordinate();
	void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_InDimension();
	void SetState_InDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DrawAsPreview();
	void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsElectricalPrim();
	void SetState_Board([MarshalAs(UnmanagedType.Interface)]IPCB_Board argBoard);
	void SetState_Layer(TV6_Layer argLayer);
	/// <summary>
	/// A string returned without MarshalAs uses the COM default, a BSTR. The marshaller copies it
	/// into a managed string and then frees the native copy.
	/// </summary>
	string GetState_ObjectIDString();
	string GetState_Identifier();
	string GetState_DescriptorString();
	string GetState_DetailString();
	string GetState_UniqueId();
	string GetState_Handle();
	/// <summary>
	/// [In] limits marshalling to the call direction, so the BSTR goes to native code and nothing
	/// is copied back.
	/// </summary>
	void SetState_UniqueID([In] string argValue);
	/// <summary>
	/// The index crosses as an unsigned 16-bit value in the range 0 to 65535, so a caller holding
	/// an int must narrow it before calling SetState_Index.
	/// </summary>
	UInt16 GetState_Index();
	void SetState_Index(UInt16 argIndex);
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
	void SetState_Net([MarshalAs(UnmanagedType.Interface)]IPCB_Net argValue);
	void SetState_Component([MarshalAs(UnmanagedType.Interface)]IPCB_Component argValue);
	void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]IPCB_Polygon argValue);
	void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]IPCB_Coordinate argValue);
	void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]IPCB_Dimension argValue);
	/// <summary>
	/// The IntPtr comes back as a raw value, with no wrapper and no reference counting applied by
	/// the marshaller.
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
	void RotateBy(double argngle);
	void FlipXY(int argxis, TMirrorOperation argMirrOp);
	void Mirror(int argxis, TMirrorOperation argMirrOp);
	void SwapLayerPairs();
	void GraphicallyInvalidate();
	void BeginModify();
	void EndModify();
	void CancelModify();
	/// <summary>
	/// LPWStr on a StringBuilder passes a UTF-16 buffer sized by the builder's Capacity. The native
	/// method writes into that buffer and the marshaller copies the text back, so the builder needs
	/// enough Capacity before the call.
	/// </summary>
	void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
	int RequiredParamterSpace();
	void SetState_V7Layer(Basic.TV7_Layer argL);
	Basic.TV7_Layer GetState_V7Layer();
	Basic.TCoordRect BoundingRectangleChildren();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Primitive Replicate();
	/// <summary>
	/// The eight arguments are pushed in this exact order and width: a one-byte bool, an unsigned
	/// 32-bit colour, 32-bit floats and 32-bit ints. Swapping two floats or two ints would still
	/// compile but would hand the native side the wrong values.
	/// </summary>
	void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
	TRegionKind GetState_Kind();
	void SetState_Kind(TRegionKind argValue);
	string GetState_Name();
	void SetState_Name(string argValue);
	/// <summary>
	/// The area comes back as a 64-bit integer, unlike the 32-bit int coordinates used by the move
	/// methods.
	/// </summary>
	Int64 GetState_Area();
	void SetState_CavityHeight(int argValue);
	int GetState_CavityHeight();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_GeometricPolygon GetGeometricPolygon();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Contour GetMainContour();
	int GetHoleCount();
	/// <summary>
	/// argI is passed unchanged, so a caller pairing it with GetHoleCount relies on the native
	/// method's own bounds handling.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Contour GetHole(int argI);
	void SetOutlineContour([MarshalAs(UnmanagedType.Interface)]IPCB_Contour argContour);
	void SetGeometricPolygon([MarshalAs(UnmanagedType.Interface)]IPCB_GeometricPolygon argGeometricPolygon);
	void RotateAroundXY(int argX, int argY, double argngle);
	[return: MarshalAs(UnmanagedType.I1)]
	bool IsSimpleRegion();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_LayerStack GetState_LayerStack();
	void SetState_LayerStack([MarshalAs(UnmanagedType.Interface)]IPCB_LayerStack argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Locked3D();
	void SetState_Locked3D([MarshalAs(UnmanagedType.I1)]bool argValue);
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_CustomCoverlays();
	void SetState_CustomCoverlays([MarshalAs(UnmanagedType.I1)]bool argValue);
	int GetState_BendingLinesCount();
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_BendingLine GetBendingLines(int argIndex);
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_BendingLine CreateBendingLine([In]TCoordPoint argFromPoint, [In]TCoordPoint argToPoint, int argFoldIndex, int argRadius, double argAngle);
void DeleteBendingLine([MarshalAs(UnmanagedType.Interface)] IPCB_BendingLine argBendingLine);
int GetState_Priority();
/// <summary>
/// For an int passed by value, [In] is already the default direction and changes nothing in
/// marshalling.
/// </summary>
void SetState_Priority([In]int argValue);
}

}
