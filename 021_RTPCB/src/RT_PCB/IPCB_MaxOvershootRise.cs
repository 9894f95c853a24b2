/*
 * Declares the COM contract through which managed code drives one rule object that the host
 * exposes as both a rule and a board primitive. The members fall into three runs: the primitive
 * state and geometry calls, then the rule's scope, description and check calls, and finally a
 * getter and setter for a single double maximum. Every call goes through the native object's
 * vtable, so the declaration order is the binary layout. Booleans are marshaled as single bytes,
 * strings as BSTRs unless a StringBuilder buffer is used, and object references as COM interface
 * pointers.
 */
using System;

namespace RT_PCB
{
	/// <summary>
	/// InterfaceIsIUnknown gives early-bound vtable calls only, with no IDispatch, so slot
	/// positions come straight from the declaration order below; moving, adding or removing any
	/// member shifts every later slot and the native side would run the wrong method.
	/// </summary>
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("FC5A02CB-D4F8-42FA-B86C-E1E8CCC33788")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface IPCB_MaxOvershootRise : IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// The result comes back as a COM interface pointer wrapped in a runtime callable wrapper;
		/// a null pointer from the host arrives as null.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Board GetState_Board();
		
		new TObjectId GetState_ObjectID();
		
		new TV6_Layer GetState_Layer();
		
		/// <summary>
		/// UnmanagedType.I1 carries the flag as one byte, zero meaning false and any other value
		/// true; without it, COM interop would use a two-byte VARIANT_BOOL and misread the value.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Selected();
		
		/// <summary>
		/// The argument is likewise sent as a single byte, so the native setter receives exactly
		/// one byte per flag.
		/// </summary>
		new void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsPreRoute();
		
		new void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InSelectionMemory(int argIndex);
		
		/// <summary>
		/// Takes the same index as the getter above, plus the single-byte flag to store under it.
		/// </summary>
		new void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_PadCacheRobotFlag();
		
		new void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled();
		
		new void SetState_Enabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_Direct();
		
		new void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_vNet();
		
		new void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_vPolygon();
		
		new void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_vComponent();
		
		new void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_vCoordinate();
		
		new void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Enabled_vDimension();
		
		new void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Used();
		
		new void SetState_Used([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_DRCError();
		
		new void SetState_DRCError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_MiscFlag1();
		
		new void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Declared without new, but its position in this sequence still fixes its vtable slot just
		/// like the members around it.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag2();
		
		void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag3();
		
		void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_EnableDraw();
		
		new void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_Moveable();
		
		new void SetState_Moveable([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_UserRouted();
		
		new void SetState_UserRouted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_TearDrop();
		
		new void SetState_TearDrop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsTenting();
		
		new void SetState_IsTenting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsTenting_Top();
		
		new void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsTenting_Bottom();
		
		new void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Top();
		
		new void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Bottom();
		
		new void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Top();
		
		new void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Bottom();
		
		new void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_IsKeepout();
		
		new void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_AllowGlobalEdit();
		
		new void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_PolygonOutline();
		
		new void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InBoard();
		
		new void SetState_InBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InPolygon();
		
		new void SetState_InPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InComponent();
		
		new void SetState_InComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InNet();
		
		new void SetState_InNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InCoordinate();
		
		new void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_InDimension();
		
		new void SetState_InDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_DrawAsPreview();
		
		new void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Only a getter is declared for this flag here, so there is no managed setter in this
		/// interface.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
		
		/// <summary>
		/// Passes the board as a COM interface pointer; the matching getter sits at the very start
		/// of the interface.
		/// </summary>
		new void SetState_Board([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);
		
		/// <summary>
		/// TV6_Layer is passed by value; the Basic.TV7_Layer pair further down is a separate
		/// accessor taking a different type.
		/// </summary>
		new void SetState_Layer(TV6_Layer argLayer);
		
		/// <summary>
		/// A string with no MarshalAs is treated as a BSTR in COM interop: the callee allocates it
		/// and the marshaler copies it into a managed string and frees the native copy.
		/// </summary>
		new string GetState_ObjectIDString();
		
		new string GetState_Identifier();
		
		new string GetState_DescriptorString();
		
		new string GetState_DetailString();
		
		new string GetState_UniqueId();
		
		new string GetState_Handle();
		
		/// <summary>
		/// The [In] string is marshaled as a BSTR copy in one direction only, so changes the callee
		/// makes to it are not seen by the caller.
		/// </summary>
		new void SetState_UniqueID([System.Runtime.InteropServices.In] string argValue);
		
		/// <summary>
		/// ushort limits the index to 0 through 65535, and the setter below takes the same width.
		/// </summary>
		new ushort GetState_Index();
		
		new void SetState_Index(ushort argIndex);
		
		new int GetState_UnionIndex();
		
		new void SetState_UnionIndex(int argValue);
		
		/// <summary>
		/// This run of plane, relief and mask values has getters only in this interface; the values
		/// are plain ints and carry no unit information in the signature.
		/// </summary>
		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		
		int GetState_ReliefConductorWidth();
		
		int GetState_ReliefEntries();
		
		int GetState_ReliefAirGap();
		
		int GetState_PasteMaskExpansion();
		
		new int GetState_SolderMaskExpansion();
		
		int GetState_PowerPlaneClearance();
		
		int GetState_PowerPlaneReliefExpansion();
		
		/// <summary>
		/// The association getters each return an interface pointer or null, wrapped as an RCW; the
		/// setters further down pass the same interface types back.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Net GetState_Net();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Component GetState_Component();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Polygon GetState_Polygon();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Coordinate GetState_Coordinate();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Dimension GetState_Dimension();
		
		new TViewableObjectID GetState_ViewableObjectID();
		
		/// <summary>
		/// Each association setter takes an interface pointer, and passing null sends a null
		/// pointer to the host.
		/// </summary>
		new void SetState_Net([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);
		
		new void SetState_Component([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);
		
		new void SetState_Polygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);
		
		new void SetState_Coordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);
		
		new void SetState_Dimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);
		
		/// <summary>
		/// Returned as a bare IntPtr, so the marshaler neither wraps it nor manages any reference
		/// count on it.
		/// </summary>
		IntPtr I_ObjectAddress();
		
		/// <summary>
		/// The three bounding-rectangle calls return Basic.TCoordRect by value, one for general
		/// bounds, one for selection and one for painting.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();
		
		Basic.TCoordRect BoundingRectangleForSelection();
		
		Basic.TCoordRect BoundingRectangleForPainting();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsHidden();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsFreePrimitive();
		
		/// <summary>
		/// The file-format version value is passed through unchanged, and the answer is a
		/// single-byte boolean.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);
		
		/// <summary>
		/// Both move calls take int coordinate values; MoveByXY and MoveToXY occupy separate vtable
		/// slots.
		/// </summary>
		void MoveByXY(int argX, int argY);
		
		void MoveToXY(int argX, int argY);
		
		/// <summary>
		/// The rotation amount is passed as a double, unlike the int values used for moving.
		/// </summary>
		void RotateBy(double argngle);
		
		void FlipXY(int argxis, TMirrorOperation argMirrOp);
		
		void Mirror(int argxis, TMirrorOperation argMirrOp);
		
		void SwapLayerPairs();
		
		void GraphicallyInvalidate();
		
		/// <summary>
		/// BeginModify, EndModify and CancelModify sit in adjacent slots; only EndModify is marked
		/// new here.
		/// </summary>
		void BeginModify();
		
		new void EndModify();
		
		void CancelModify();
		
		/// <summary>
		/// A StringBuilder marshaled as LPWStr gives the callee a wide-character buffer sized from
		/// the builder's Capacity, so the caller must set enough capacity before the call or the
		/// exported text cannot fit.
		/// </summary>
		new void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		
		/// <summary>
		/// The name is kept exactly as declared, because the managed name must match for callers to
		/// compile; the slot position itself comes from the declaration order.
		/// </summary>
		int RequiredParamterSpace();
		
		/// <summary>
		/// Uses the Basic.TV7_Layer type, so callers pick this pair or the TV6_Layer pair according
		/// to the layer type they hold.
		/// </summary>
		void SetState_V7Layer(Basic.TV7_Layer argL);
		
		Basic.TV7_Layer GetState_V7Layer();
		
		new Basic.TCoordRect BoundingRectangleChildren();
		
		/// <summary>
		/// The copy comes back typed as IPCB_Primitive, so a caller that needs the rule members
		/// must cast it, which triggers a QueryInterface on the new object.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Primitive Replicate();
		
		/// <summary>
		/// All eight arguments are passed in the order given; argEnable goes as one byte and
		/// argColor as an unsigned 32-bit value.
		/// </summary>
		void SetState_Preview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
		
		/// <summary>
		/// From here the rule members follow in the same order as IPCB_Rule, starting with the two
		/// scope expression strings.
		/// </summary>
		new string GetState_Scope1Expression();
		
		new string GetState_Scope2Expression();
		
		new TRuleKind GetState_RuleKind();
		
		new TNetScope GetState_NetScope();
		
		new TRuleLayerKind GetState_LayerKind();
		
		new string GetState_Comment();
		
		new string GetState_Name();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_DRCEnabled();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool GetState_DefinedByLogicalDocument();
		
		/// <summary>
		/// The scope expressions are sent as one-way BSTR copies, like the other [In] strings in
		/// this interface.
		/// </summary>
		new void SetState_Scope1Expression([System.Runtime.InteropServices.In] string argValue);
		
		new void SetState_Scope2Expression([System.Runtime.InteropServices.In] string argValue);
		
		new void SetState_RuleKind(TRuleKind argValue);
		
		new void SetState_NetScope(TNetScope argValue);
		
		new void SetState_LayerKind(TRuleLayerKind argValue);
		
		/// <summary>
		/// A string parameter defaults to the in direction, so this setter and SetState_Name
		/// marshal the same way as the [In] setters above.
		/// </summary>
		new void SetState_Comment(string argValue);
		
		new void SetState_Name(string argValue);
		
		new void SetState_DRCEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		new void SetState_DefinedByLogicalDocument([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Priority is a 16-bit unsigned value in the range 0 through 65535.
		/// </summary>
		new ushort Priority();
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool ScopeKindIsValid(TScopeKind argScopeKind);
		
		/// <summary>
		/// Scope1Includes and Scope2Includes each take one primitive and return a single-byte
		/// boolean, one call per scope expression.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool Scope1Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool Scope2Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
		
		/// <summary>
		/// Takes two primitives as interface pointers and answers with one byte; CheckBinaryScope
		/// next has the same shape.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool NetScopeMatches([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool CheckBinaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
		
		/// <summary>
		/// The one-primitive counterpart of CheckBinaryScope, paired with IsUnary further down.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool CheckUnaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
		
		int GetState_CollisionExpansion();
		
		new string GetState_DataSummaryString();
		
		new string GetState_ShortDescriptorString();
		
		new string GetState_ScopeDescriptorString();
		
		new string GetState_ViolationDescriptorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Violation argV);
		
		/// <summary>
		/// This ActualCheck overload returns a violation interface, which can come back as null.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		new IPCB_Violation ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
		
		/// <summary>
		/// The second overload occupies its own vtable slot; it returns a single-byte boolean and
		/// takes an rt_basic.IInterfaceList as its third argument, where the other overload returns
		/// a violation object instead.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		new bool IsUnary();
		
		/// <summary>
		/// This call has its own name and vtable slot, separate from Export_ToParameters, and takes
		/// the same kind of caller-sized LPWStr buffer.
		/// </summary>
		new void Export_ToParameters_IPCB_Rule([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

		/// <summary>
		/// Returns a BSTR-marshaled string; it is declared without new, like the maximum accessors
		/// that follow.
		/// </summary>
		string GetWhatsThisHelpString();
		
		/// <summary>
		/// The rule-specific value is carried as a double and sits in the last two slots of the
		/// vtable, after every inherited member.
		/// </summary>
		double GetState_Maximum();
		/// <summary>
		/// Sends the double by value; the managed side performs no range check before the call.
		/// </summary>
		void SetState_Maximum(double argValue);
	}
}
