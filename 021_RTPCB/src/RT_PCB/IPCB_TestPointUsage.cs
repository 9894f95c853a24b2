/*
 * Declares the COM contract through which managed code drives a native test-point-usage rule
 * object. It first lists general primitive accessors such as board, layer, flags, linked objects,
 * geometry and editing. Rule accessors follow, covering scope expressions, kinds, scope checks and
 * violation checks. It ends with the two members specific to this rule, the validity setting and
 * the multiple-on-net flag. There is no logic here: every call goes through the native object's
 * vtable, so declaration order fixes the binary layout, and the marshalling attributes decide how
 * each argument crosses the boundary.
 */
namespace RT_PCB
{
	/// <summary>
	/// ComVisible plus InterfaceIsIUnknown makes this a plain IUnknown-derived vtable interface
	/// with no IDispatch. Its methods are therefore reachable only by early binding, and slots
	/// follow declaration order after the three IUnknown entries. Inserting, removing or reordering
	/// a member shifts every later slot and breaks calls into an existing native implementation.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("C41756B8-C540-4387-AFE3-EDB94BC28FD7")]
	public interface IPCB_TestPointUsage : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// Object-valued results on this interface are marshalled as COM interface pointers
		/// (UnmanagedType.Interface). The runtime wraps the native pointer in a runtime callable
		/// wrapper rather than copying the object.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Board GetState_Board();
		RT_PCB.TObjectId GetState_ObjectID();
		RT_PCB.TV6_Layer GetState_Layer();
		/// <summary>
		/// Booleans here are marshalled as a single byte (I1) instead of the two-byte VARIANT_BOOL
		/// that COM interop uses by default. The native side must therefore read and write one
		/// byte, and dropping the attribute on any member would misread that member's value.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Selected();
		/// <summary>
		/// Setters take System.Boolean, which is the same type as bool, and need the same I1
		/// attribute on the parameter so the native side receives one byte.
		/// </summary>
		void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argb);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argb);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InSelectionMemory(System.Int32 argIndex);
		void SetState_InSelectionMemory(System.Int32 argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();
		void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled();
		void SetState_Enabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// Each Enabled variant is its own getter/setter pair with its own slots. Nothing in this
		/// declaration links their values, so a caller that needs a specific variant must call that
		/// pair.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_Direct();
		void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// The Enabled_v* pairs cover net, polygon, component, coordinate and dimension. These are
		/// the same five kinds as the associated-object accessors further down; the In* flags cover
		/// those five plus board.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vNet();
		void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();
		void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();
		void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();
		void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();
		void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Used();
		void SetState_Used([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DRCError();
		void SetState_DRCError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag1();
		void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag2();
		void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag3();
		void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableDraw();
		void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Moveable();
		void SetState_Moveable([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_UserRouted();
		void SetState_UserRouted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_TearDrop();
		void SetState_TearDrop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting();
		void SetState_IsTenting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// Tenting is exposed as a combined flag plus separate top and bottom pairs. The interface
		/// does not say how they relate, so each must be read or written explicitly.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting_Top();
		void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();
		void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// Test-point and assembly-test-point flags each come as separate top and bottom pairs,
		/// giving four independent boolean properties.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();
		void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();
		void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();
		void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();
		void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsKeepout();
		void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();
		void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PolygonOutline();
		void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InBoard();
		void SetState_InBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InPolygon();
		void SetState_InPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InComponent();
		void SetState_InComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InNet();
		void SetState_InNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InCoordinate();
		void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InDimension();
		void SetState_InDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DrawAsPreview();
		void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// IsElectricalPrim is read-only at this interface; it has no matching setter.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
		/// <summary>
		/// Passing a managed object here hands native code a COM callable wrapper, while a runtime
		/// callable wrapper is passed back as its underlying native pointer.
		/// </summary>
		void SetState_Board([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
		void SetState_Layer(RT_PCB.TV6_Layer argLayer);
		/// <summary>
		/// Strings without MarshalAs use the COM default of BSTR. The native side must allocate
		/// returned strings as BSTRs, because the runtime frees them after copying them into
		/// managed strings.
		/// </summary>
		System.String GetState_ObjectIDString();
		System.String GetState_Identifier();
		System.String GetState_DescriptorString();
		System.String GetState_DetailString();
		System.String GetState_UniqueId();
		System.String GetState_Handle();
		/// <summary>
		/// InAttribute marks the string as input only, so nothing the native side does to the
		/// buffer is copied back.
		/// </summary>
		void SetState_UniqueID([System.Runtime.InteropServices.InAttribute()] System.String argValue);
		/// <summary>
		/// The index is an unsigned 16-bit value, so only 0 to 65535 can be passed, while
		/// UnionIndex is a signed 32-bit value.
		/// </summary>
		System.UInt16 GetState_Index();
		void SetState_Index(System.UInt16 argIndex);
		System.Int32 GetState_UnionIndex();
		void SetState_UnionIndex(System.Int32 argValue);
		/// <summary>
		/// Plane-connection and relief values are exposed through getters only, returned as an enum
		/// and plain Int32 values, with no setters on this interface.
		/// </summary>
		RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		System.Int32 GetState_ReliefConductorWidth();
		System.Int32 GetState_ReliefEntries();
		System.Int32 GetState_ReliefAirGap();
		System.Int32 GetState_PasteMaskExpansion();
		System.Int32 GetState_SolderMaskExpansion();
		System.Int32 GetState_PowerPlaneClearance();
		System.Int32 GetState_PowerPlaneReliefExpansion();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Net GetState_Net();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Component GetState_Component();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Polygon GetState_Polygon();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Coordinate GetState_Coordinate();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Dimension GetState_Dimension();
		RT_PCB.TViewableObjectID GetState_ViewableObjectID();
		void SetState_Net([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
		void SetState_Component([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
		void SetState_Polygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
		void SetState_Coordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
		void SetState_Dimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
		/// <summary>
		/// The address comes back as a raw IntPtr. The runtime neither marshals nor manages the
		/// lifetime of whatever it points to.
		/// </summary>
		System.IntPtr I_ObjectAddress();
		/// <summary>
		/// The three bounding-rectangle variants each return a TCoordRect struct by value, so the
		/// caller receives a copy rather than a reference into native state.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsHidden();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsFreePrimitive();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);
		/// <summary>
		/// MoveByXY and MoveToXY both take a pair of Int32 coordinates. Only the names distinguish
		/// a relative move from an absolute one; the signatures are identical.
		/// </summary>
		void MoveByXY(System.Int32 argX, System.Int32 argY);
		void MoveToXY(System.Int32 argX, System.Int32 argY);
		void RotateBy(System.Double argngle);
		/// <summary>
		/// FlipXY and Mirror share the same signature, an Int32 axis value plus a TMirrorOperation,
		/// and occupy separate slots.
		/// </summary>
		void FlipXY(System.Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
		void Mirror(System.Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		/// <summary>
		/// The declaration imposes no call order on BeginModify, EndModify and CancelModify. Any
		/// pairing rule between them is enforced, if at all, by the native object.
		/// </summary>
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// With LPWStr, the marshaller gives the callee a native wide-character buffer sized from
		/// the StringBuilder's capacity and copies the written text back afterwards. The caller
		/// must set a large enough capacity before calling, because the buffer is not grown to fit.
		/// </summary>
		void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		System.Int32 RequiredParamterSpace();
		/// <summary>
		/// The V7 layer accessors use Basic.TV7_Layer, alongside the TV6_Layer pair declared
		/// earlier; both representations have their own getter and setter.
		/// </summary>
		void SetState_V7Layer(Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		/// <summary>
		/// Replicate returns the copy typed as IPCB_Primitive, not IPCB_TestPointUsage. Reaching
		/// this interface on the copy needs a cast, which QueryInterfaces for this interface's
		/// Guid.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive Replicate();
		/// <summary>
		/// All eight preview arguments are passed by value in this order: a one-byte enable flag, a
		/// UInt32 colour, a Single opacity, two Int32 values and three Single values.
		/// </summary>
		void SetState_Preview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argEnable, System.UInt32 argColor, System.Single argOpacity, System.Int32 argz, System.Int32 argHeight, System.Single argsx, System.Single argsy, System.Single argSZ);
		/// <summary>
		/// Rule members start here. Scope expressions are read and written as plain strings, with
		/// setters that are in-only.
		/// </summary>
		System.String GetState_Scope1Expression();
		System.String GetState_Scope2Expression();
		RT_PCB.TRuleKind GetState_RuleKind();
		RT_PCB.TNetScope GetState_NetScope();
		RT_PCB.TRuleLayerKind GetState_LayerKind();
		System.String GetState_Comment();
		System.String GetState_Name();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DRCEnabled();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DefinedByLogicalDocument();
		void SetState_Scope1Expression([System.Runtime.InteropServices.InAttribute()] System.String argValue);
		void SetState_Scope2Expression([System.Runtime.InteropServices.InAttribute()] System.String argValue);
		void SetState_RuleKind(RT_PCB.TRuleKind argValue);
		void SetState_NetScope(RT_PCB.TNetScope argValue);
		void SetState_LayerKind(RT_PCB.TRuleLayerKind argValue);
		/// <summary>
		/// Comment and Name setters lack InAttribute, but strings passed by value still travel only
		/// into the callee.
		/// </summary>
		void SetState_Comment(System.String argValue);
		void SetState_Name(System.String argValue);
		void SetState_DRCEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		void SetState_DefinedByLogicalDocument([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
		/// <summary>
		/// Priority is returned as an unsigned 16-bit value and has no setter on this interface.
		/// </summary>
		System.UInt16 Priority();
		/// <summary>
		/// ScopeKindIsValid, Scope1Includes, Scope2Includes, NetScopeMatches and the Check*Scope
		/// methods each return a one-byte bool. Unary checks take one primitive and binary checks
		/// take two, passed as interface pointers.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ScopeKindIsValid(RT_PCB.TScopeKind argScopeKind);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Scope1Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Scope2Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool NetScopeMatches([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CheckBinaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool CheckUnaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		System.Int32 GetState_CollisionExpansion();
		System.String GetState_DataSummaryString();
		System.String GetState_ShortDescriptorString();
		System.String GetState_ScopeDescriptorString();
		/// <summary>
		/// The violation descriptor takes an IPCB_Violation interface pointer as input, so a caller
		/// can format a violation it already holds.
		/// </summary>
		System.String GetState_ViolationDescriptorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
		/// <summary>
		/// The two ActualCheck overloads occupy separate, consecutive vtable slots. The first
		/// returns an IPCB_Violation interface pointer, and the second returns a one-byte bool and
		/// takes an extra IInterfaceList of violations.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		RT_PCB.IPCB_Violation ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		/// <summary>
		/// IsUnary reports through a one-byte bool; it is the only member here that states the
		/// rule's arity.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsUnary();
		/// <summary>
		/// The rule-level export uses the same caller-sized wide-character buffer as
		/// Export_ToParameters, so its StringBuilder capacity must also be set beforehand.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		System.String GetWhatsThisHelpString();
		/// <summary>
		/// The two test-point-usage members come after every shared accessor, so they hold the last
		/// vtable slots. New members belong after them.
		/// </summary>
		RT_PCB.TTestpointValid GetState_Valid();
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_AllowMultipleOnNet();
		/// <summary>
		/// Here both getters come before both setters, unlike the paired pattern above. The native
		/// side expects exactly this order, so the interleaving must not be tidied into pairs.
		/// </summary>
		void SetState_Valid(RT_PCB.TTestpointValid argValue);
		void SetState_AllowMultipleOnNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] System.Boolean argValue);
	}
}
