/*
 * Declares the managed view of a COM interface for a routing-layers rule object that lives on the
 * native side of the PCB host, so managed code can call it through an IUnknown-based vtable. The
 * interface lists IPCB_Rule and IPCB_Primitive as bases but also redeclares their members itself.
 * With COM interop, inheritance does not carry slot layout, so the members declared here are the
 * vtable in exact order. The primitive-level state and geometry calls come first, then the rule's
 * scope and check calls, and the routing-layer accessors close the list. Reordering, removing or
 * inserting any member shifts every later slot and makes calls land on the wrong native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using rt_basic;

namespace RT_PCB
{
/// <summary>
/// The Guid is the interface ID the native object is queried for, so it must match the native
/// definition. InterfaceIsIUnknown places the first member right after QueryInterface, AddRef and
/// Release.
/// </summary>
[Guid("FCF35E64-1FF1-4390-8564-EDFE061EAE67"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_RoutingLayersRule : IPCB_Rule, IPCB_Primitive
{
	/// <summary>
	/// The board is returned as a COM interface pointer that the runtime wraps in a managed object.
	/// A null pointer comes back as null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Board GetState_Board();

	TObjectId GetState_ObjectID();

	TV6_Layer GetState_Layer();

	/// <summary>
	/// I1 marshals the bool as a single byte. Without it the runtime would use a four-byte BOOL and
	/// read bytes the native method never set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_Selected();

	void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_IsPreRoute();

	void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

	/// <summary>
	/// The index reaches the native object as a 32-bit int with no range check on the managed side,
	/// so the valid range is whatever the native selection memory accepts.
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
	/// Passes the board as an interface pointer, so the native object receives a reference to the
	/// same COM object the caller holds.
	/// </summary>
	void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

	void SetState_Layer(TV6_Layer argLayer);

	/// <summary>
	/// Returned strings use the default BSTR marshaling: the runtime copies the text into a managed
	/// string and frees the native BSTR.
	/// </summary>
	string GetState_ObjectIDString();

	string GetState_Identifier();

	string GetState_DescriptorString();

	string GetState_DetailString();

	string GetState_UniqueId();

	string GetState_Handle();

	/// <summary>
	/// [In] keeps marshaling one-way, so any change the native side makes to the BSTR is not copied
	/// back.
	/// </summary>
	void SetState_UniqueID([In] string argValue);

	/// <summary>
	/// The index is 16 bits wide while UnionIndex below is 32 bits; each width must match the
	/// native signature or the arguments and return values are misread.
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
	/// The address is a raw IntPtr, so it is not reference-counted and does not keep the native
	/// object alive.
	/// </summary>
	IntPtr I_ObjectAddress();

	/// <summary>
	/// TCoordRect is returned by value, so its managed struct layout must match the native
	/// rectangle field for field.
	/// </summary>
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
	/// A StringBuilder marshaled as LPWStr hands the native side a wide-character buffer sized from
	/// the builder's capacity. The caller must give it enough capacity before the call, because the
	/// text written back is limited to that buffer.
	/// </summary>
	void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

	int RequiredParamterSpace();

	/// <summary>
	/// The V7 layer accessors occupy slots separate from the V6 ones above, so both pairs must stay
	/// in place even if only one is used.
	/// </summary>
	void SetState_V7Layer(TV7_Layer argL);

	TV7_Layer GetState_V7Layer();

	TCoordRect BoundingRectangleChildren();

	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Primitive Replicate();

	/// <summary>
	/// Eight arguments are passed in the order declared here, with a one-byte bool, a 32-bit uint,
	/// and floats and ints at their native widths. A wrong type or order shifts every following
	/// argument.
	/// </summary>
	void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

	/// <summary>
	/// From here the rule-level members follow the primitive-level ones in the same vtable,
	/// continuing the slot sequence.
	/// </summary>
	string GetState_Scope1Expression();

	string GetState_Scope2Expression();

	TRuleKind GetState_RuleKind();

	TNetScope GetState_NetScope();

	TRuleLayerKind GetState_LayerKind();

	string GetState_Comment();

	string GetState_Name();

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DRCEnabled();

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DefinedByLogicalDocument();

	void SetState_Scope1Expression([In] string argValue);

	void SetState_Scope2Expression([In] string argValue);

	void SetState_RuleKind(TRuleKind argValue);

	void SetState_NetScope(TNetScope argValue);

	void SetState_LayerKind(TRuleLayerKind argValue);

	void SetState_Comment(string argValue);

	void SetState_Name(string argValue);

	void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

	void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

	ushort Priority();

	[return: MarshalAs(UnmanagedType.I1)]
	bool ScopeKindIsValid(TScopeKind argScopeKind);

	[return: MarshalAs(UnmanagedType.I1)]
	bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

	[return: MarshalAs(UnmanagedType.I1)]
	bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

	[return: MarshalAs(UnmanagedType.I1)]
	bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

	[return: MarshalAs(UnmanagedType.I1)]
	bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

	[return: MarshalAs(UnmanagedType.I1)]
	bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

	int GetState_CollisionExpansion();

	string GetState_DataSummaryString();

	string GetState_ShortDescriptorString();

	string GetState_ScopeDescriptorString();

	string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

	/// <summary>
	/// The two ActualCheck overloads occupy two consecutive slots. The first returns a single
	/// violation interface, and the second reports a bool and takes a list interface to fill.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)]
	IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

	[return: MarshalAs(UnmanagedType.I1)]
	bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);

	[return: MarshalAs(UnmanagedType.I1)]
	bool IsUnary();

	/// <summary>
	/// The suffix is needed because an interface cannot declare a second Export_ToParameters with
	/// the same signature. Only the slot position ties it to the native rule's export, and the same
	/// StringBuilder capacity rule applies.
	/// </summary>
	void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

	string GetWhatsThisHelpString();

	/// <summary>
	/// Routing layers are read and written per TV7_Layer signal layer, one bool per call, with the
	/// same one-byte marshaling.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_RoutingLayers(TV7_Layer argSignalLayer);

	void SetState_RoutingLayers(TV7_Layer argSignalLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);

	/// <summary>
	/// This is the last slot, so any member added later has to be appended after it to keep
	/// existing slots in place.
	/// </summary>
	void ResetRoutingLayers();
}
}
