/*
 * Declares a COM interface over a design-rule object for back drilling, so managed code can read
 * and change it through an IUnknown vtable. COM calls bind by slot position, so the order of the
 * members below is the contract. First come the general primitive members (board, layer, flags,
 * owners, geometry, modification), then the rule members (scopes, kind, name, checks), and last
 * the back-drill settings for top and bottom layer use, stub length and oversize tolerances. The
 * interface holds no state of its own; each getter and setter is a call on whatever object
 * implements it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB {

	/// <summary>
	/// This Guid is the interface ID used when a native object is cast to this interface, so
	/// changing it makes that cast fail. Because the type is IUnknown-based, not IDispatch, there
	/// is no lookup by name: inserting, removing or reordering a member shifts every later slot and
	/// sends calls to the wrong native method.
	/// </summary>
	[Guid("2E37272E-DFF5-4FE1-AD07-526D7A1A07FD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_BackDrillingRule : IPCB_Rule, IPCB_Primitive {
		 /// <summary>
		 /// MarshalAs Interface hands back a COM interface pointer wrapped as the managed
		 /// IPCB_Board type, and the runtime manages its reference count.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.Interface)]
		 IPCB_Board GetState_Board();

		 TObjectId GetState_ObjectID();

		 TV6_Layer GetState_Layer();

		 /// <summary>
		 /// UnmanagedType.I1 marshals the bool as one byte rather than the four-byte default, so it
		 /// must match a one-byte boolean on the native side. Every bool return and parameter in
		 /// this interface uses the same attribute.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Selected();

		// argb
		 void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsPreRoute();

		// argb
		 void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		// argIndex
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InSelectionMemory(int argIndex);

		// argIndex
		// argValue
		 void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		 /// <summary>
		 /// Each flag below is a getter followed directly by its setter, and each pair takes two
		 /// adjacent vtable slots.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_PadCacheRobotFlag();

		// argValue
		 void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled();

		// argValue
		 void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_Direct();

		// argValue
		 void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_vNet();

		// argValue
		 void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_vPolygon();

		// argValue
		 void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_vComponent();

		// argValue
		 void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_vCoordinate();

		// argValue
		 void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Enabled_vDimension();

		// argValue
		 void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Used();

		// argValue
		 void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_DRCError();

		// argValue
		 void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_MiscFlag1();

		// argValue
		 void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_MiscFlag2();

		// argValue
		 void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_MiscFlag3();

		// argValue
		 void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_EnableDraw();

		// argValue
		 void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_Moveable();

		// argValue
		 void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_UserRouted();

		// argValue
		 void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_TearDrop();

		// argValue
		 void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsTenting();

		// argValue
		 void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsTenting_Top();

		// argValue
		 void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsTenting_Bottom();

		// argValue
		 void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsTestPoint_Top();

		// argValue
		 void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsTestPoint_Bottom();

		// argValue
		 void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsAssyTestPoint_Top();

		// argValue
		 void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsAssyTestPoint_Bottom();

		// argValue
		 void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsKeepout();

		// argValue
		 void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_AllowGlobalEdit();

		// argValue
		 void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_PolygonOutline();

		// argValue
		 void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InBoard();

		// argValue
		 void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InPolygon();

		// argValue
		 void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InComponent();

		// argValue
		 void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InNet();

		// argValue
		 void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InCoordinate();

		// argValue
		 void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_InDimension();

		// argValue
		 void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_DrawAsPreview();

		// argValue
		 void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

		 /// <summary>
		 /// Unlike the flags above it, this flag has no matching setter here.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsElectricalPrim();

		// argBoard
		 void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		// argLayer
		 void SetState_Layer(TV6_Layer argLayer);

		 /// <summary>
		 /// A string return with no MarshalAs attribute is marshaled as a BSTR by default, and the
		 /// runtime frees the native copy after converting it.
		 /// </summary>
		 string GetState_ObjectIDString();

		 string GetState_Identifier();

		 string GetState_DescriptorString();

		 string GetState_DetailString();

		 string GetState_UniqueId();

		 string GetState_Handle();

		// argValue
		 void SetState_UniqueID([In] string argValue);

		 /// <summary>
		 /// Returned as an unsigned 16-bit value, so it runs from 0 to 65535; SetState_Index takes
		 /// the same type.
		 /// </summary>
		 ushort GetState_Index();

		// argIndex
		 void SetState_Index(ushort argIndex);

		 int GetState_UnionIndex();

		// argValue
		 void SetState_UnionIndex(int argValue);

		 /// <summary>
		 /// TPlaneConnectStyle is passed by value as the enum's underlying integer.
		 /// </summary>
		 TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		 int GetState_ReliefConductorWidth();

		 int GetState_ReliefEntries();

		 int GetState_ReliefAirGap();

		 int GetState_PasteMaskExpansion();

		 int GetState_SolderMaskExpansion();

		 int GetState_PowerPlaneClearance();

		 int GetState_PowerPlaneReliefExpansion();

		 /// <summary>
		 /// Each of these owner getters returns an interface pointer, and the matching setters
		 /// follow TViewableObjectID in the same order: net, component, polygon, coordinate,
		 /// dimension.
		 /// </summary>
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

		// argValue
		 void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		// argValue
		 void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		// argValue
		 void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		// argValue
		 void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		// argValue
		 void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

		 /// <summary>
		 /// The address comes back as an IntPtr, which the runtime neither reference-counts nor
		 /// keeps alive, so it is an opaque handle rather than a managed reference.
		 /// </summary>
		 IntPtr I_ObjectAddress();

		 /// <summary>
		 /// TCoordRect is a structure returned by value, so changing the result does not change the
		 /// object.
		 /// </summary>
		 Basic.TCoordRect BoundingRectangle();

		 Basic.TCoordRect BoundingRectangleForSelection();

		 Basic.TCoordRect BoundingRectangleForPainting();

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool IsHidden();

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool IsFreePrimitive();

		// argVer
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		// argX
		// argY
		 void MoveByXY(int argX, int argY);

		// argX
		// argY
		 void MoveToXY(int argX, int argY);

		// argngle
		 void RotateBy(double argngle);

		// argxis
		// argMirrOp
		 void FlipXY(int argxis, TMirrorOperation argMirrOp);

		// argxis
		// argMirrOp
		 void Mirror(int argxis, TMirrorOperation argMirrOp);

		 /// <summary>
		 /// None of these take arguments or return values, so success or failure cannot be seen
		 /// through these signatures.
		 /// </summary>
		 void SwapLayerPairs();

		 void GraphicallyInvalidate();

		 void BeginModify();

		 void EndModify();

		 void CancelModify();

		// argParams - string
		 void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

		 /// <summary>
		 /// With IUnknown binding only the slot matters, so renaming this method would not affect
		 /// the call; moving it would.
		 /// </summary>
		 int RequiredParamterSpace();

		// argL
		 void SetState_V7Layer(Basic.TV7_Layer argL);

		 Basic.TV7_Layer GetState_V7Layer();

		 Basic.TCoordRect BoundingRectangleChildren();

		 /// <summary>
		 /// The copy comes back typed as IPCB_Primitive, so reaching its rule members needs a cast
		 /// to this or another rule interface.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.Interface)]
		 IPCB_Primitive Replicate();

		// argEnable
		// argColor
		// argOpacity
		// argz
		// argHeight
		// argsx
		// argsy
		// argSZ
		 void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		// First scope operand in expression string format.
		 string GetState_Scope1Expression();

		// Second scope operand. May depend on rule type; e.g.,
		// will be blank for unary scopes.
		 string GetState_Scope2Expression();

		 /// <summary>
		 /// Rule kind, net scope and layer kind are enums passed as integers; their setters come
		 /// later, after the name and DRC getters.
		 /// </summary>
		 TRuleKind GetState_RuleKind();

		 TNetScope GetState_NetScope();

		 TRuleLayerKind GetState_LayerKind();

		 /// <summary>
		 /// Comment and name strings come back as BSTRs; their setters pass strings with the
		 /// default in direction, the same as the [In] on the scope setters.
		 /// </summary>
		 string GetState_Comment();

		 string GetState_Name();

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_DRCEnabled();

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_DefinedByLogicalDocument();

		// argValue
		 void SetState_Scope1Expression([In] string argValue);

		// argValue
		 void SetState_Scope2Expression([In] string argValue);

		// argValue
		 void SetState_RuleKind (TRuleKind argValue);

		// argValue
		 void SetState_NetScope (TNetScope argValue);

		// argValue
		 void SetState_LayerKind (TRuleLayerKind argValue);

		// argValue
		 void SetState_Comment(string argValue);

		// argValue
		 void SetState_Name(string argValue);

		// argValue
		 void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		// argValue
		 void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

		 /// <summary>
		 /// Priority is an unsigned 16-bit value with no setter here.
		 /// </summary>
		 ushort Priority();

		// argScopeKind
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool ScopeKindIsValid(TScopeKind argScopeKind);

		// argP
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		// argP
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		// argP1 = Scope 1
		// argP2 = Scope 2
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

		// argP1 = Scope 1
		// argP2 = Scope 2
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

		// argP = Scope 1 of unary rules
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		 /// <summary>
		 /// Returned as a plain int with no unit stated in this declaration.
		 /// </summary>
		 int GetState_CollisionExpansion();

		 string GetState_DataSummaryString();

		 string GetState_ShortDescriptorString();

		 string GetState_ScopeDescriptorString();

		// argV
		 string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

		// argP1 = Reference Primitive
		// argP2 = Checked Primitive
		 [return: MarshalAs(UnmanagedType.Interface)]
		 IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

		// argP1 = Reference Primitive
		// argP2 = Checked Primitive
		// argViolations = Interface list to fill up with violations
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

		// True if a unary rule
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool IsUnary();

		// argParams
		 void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

		 /// <summary>
		 /// This is the last of the general rule members; the slots after it hold only the
		 /// back-drilling settings.
		 /// </summary>
		 string GetWhatsThisHelpString();

		 /// <summary>
		 /// The top and bottom layer switches are independent one-byte bools, so both, either or
		 /// neither can be on.
		 /// </summary>
		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_UseTopLayer();

		// argValue
		 void SetState_UseTopLayer([MarshalAs(UnmanagedType.I1)] bool argValue);

		 [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_UseBottomLayer();

		// argValue
		 void SetState_UseBottomLayer([MarshalAs(UnmanagedType.I1)] bool argValue);

		 /// <summary>
		 /// The stub length is a signed int, so the signature itself allows negative values.
		 /// </summary>
		 int GetState_MaxStubLength();

		// argValue
		 void SetState_MaxStubLength(int argValue);

		 /// <summary>
		 /// The oversize value and its two tolerances are three separate ints, each with its own
		 /// getter and setter, and each is set on its own.
		 /// </summary>
		 int GetState_BackDrillOverSize();

		// argValue
		 void SetState_BackDrillOverSize(int argValue);

		 /// <summary>
		 /// The positive tolerance pair sits between the base oversize pair and the negative
		 /// tolerance pair, and that order fixes their slots.
		 /// </summary>
		 int GetState_BackDrillOverSizePositiveTolerance();

		// argValue
		 void SetState_BackDrillOverSizePositiveTolerance(int argValue);

		 /// <summary>
		 /// This final pair occupies the last two slots; any new member must go after it so that
		 /// existing slots keep their positions.
		 /// </summary>
		 int GetState_BackDrillOverSizeNegativeTolerance();

		// argValue
		 void SetState_BackDrillOverSizeNegativeTolerance(int argValue);
	} // interface IPCB_BackDrillingRule
} // namespace RT_PCB
