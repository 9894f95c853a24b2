/*
 * Declares the managed view of a nets-to-ignore rule object from the PCB host as one
 * IUnknown-based COM interface, combining primitive state (flags, layer, owner links, geometry)
 * with rule settings (scopes, kind, name) and check calls. The runtime calls each method by its
 * slot position, and that position comes only from declaration order in this interface. Because of
 * this, every member of IPCB_Rule and IPCB_Primitive is declared again here in sequence.
 * Inserting, removing or reordering any line shifts all later slots and sends calls to the wrong
 * native method.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
	/// <summary>
	/// ComVisible with InterfaceIsIUnknown gives early-bound vtable calls with no IDispatch path.
	/// The runtime uses the Guid as the IID in QueryInterface when casting a COM object to this
	/// interface, so it must match the native IID exactly or the cast fails.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("A47573B3-1443-48D3-AE9A-2F1FFBF7F6D6")]
	public interface IPCB_NetsToIgnoreRule : IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// IUnknown's QueryInterface, AddRef and Release take slots 0 to 2, so this getter is slot
		/// 3, GetState_ObjectID is slot 4, and so on down the file.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Board GetState_Board();
		/// <summary>
		/// The new modifier hides the same-signature member inherited from a base interface, so a
		/// call through this type uses this interface's own slot.
		/// </summary>
		new TObjectId GetState_ObjectID();
		new TV6_Layer GetState_Layer();
		/// <summary>
		/// UnmanagedType.I1 marshals the bool as a single byte, zero for false and nonzero for
		/// true. Without it the runtime would apply its wider default bool type and read or write
		/// the wrong width.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Selected();
		/// <summary>
		/// The setter follows its getter in slot order, and its argument uses the same one-byte
		/// bool marshalling so both directions agree on width.
		/// </summary>
		void SetState_Selected([In] [MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsPreRoute();
		void SetState_IsPreRoute([In] [MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// The index is passed through unchanged and nothing on the managed side checks its range;
		/// the implementing object decides what an out-of-range index does.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InSelectionMemory(int argIndex);
		void SetState_InSelectionMemory(int argIndex, [In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PadCacheRobotFlag();
		void SetState_PadCacheRobotFlag([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled();
		void SetState_Enabled([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_Direct();
		void SetState_Enabled_Direct([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vNet();
		void SetState_Enabled_vNet([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vPolygon();
		void SetState_Enabled_vPolygon([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vComponent();
		void SetState_Enabled_vComponent([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vCoordinate();
		void SetState_Enabled_vCoordinate([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vDimension();
		void SetState_Enabled_vDimension([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Used();
		void SetState_Used([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DRCError();
		void SetState_DRCError([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag1();
		void SetState_MiscFlag1([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag2();
		void SetState_MiscFlag2([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag3();
		void SetState_MiscFlag3([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_EnableDraw();
		void SetState_EnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Moveable();
		void SetState_Moveable([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_UserRouted();
		void SetState_UserRouted([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_TearDrop();
		void SetState_TearDrop([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting();
		void SetState_IsTenting([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Top();
		void SetState_IsTenting_Top([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Bottom();
		void SetState_IsTenting_Bottom([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Top();
		void SetState_IsTestPoint_Top([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Bottom();
		void SetState_IsTestPoint_Bottom([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Top();
		void SetState_IsAssyTestPoint_Top([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Bottom();
		void SetState_IsAssyTestPoint_Bottom([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsKeepout();
		void SetState_IsKeepout([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_AllowGlobalEdit();
		void SetState_AllowGlobalEdit([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PolygonOutline();
		void SetState_PolygonOutline([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InBoard();
		void SetState_InBoard([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InPolygon();
		void SetState_InPolygon([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InComponent();
		void SetState_InComponent([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InNet();
		void SetState_InNet([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InCoordinate();
		void SetState_InCoordinate([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InDimension();
		void SetState_InDimension([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DrawAsPreview();
		void SetState_DrawAsPreview([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsElectricalPrim();
		/// <summary>
		/// MarshalAs Interface passes a COM interface pointer for the board rather than a managed
		/// reference.
		/// </summary>
		void SetState_Board([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		void SetState_Layer([In] TV6_Layer argLayer);
		/// <summary>
		/// Strings without a MarshalAs attribute in this IUnknown interface are marshaled as BSTR.
		/// The runtime copies a returned BSTR into a managed string and frees the native one.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// The index is a 16-bit unsigned value, so only 0 to 65535 can be passed or returned.
		/// </summary>
		ushort GetState_Index();
		void SetState_Index([In] ushort argIndex);
		int GetState_UnionIndex();
		void SetState_UnionIndex([In] int argValue);
		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		/// <summary>
		/// These getters return plain 32-bit integers, and no scaling or conversion happens on the
		/// managed side.
		/// </summary>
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
		/// <summary>
		/// Enum-typed returns cross the boundary as their underlying integer, so the enum's numeric
		/// values must match the native definition.
		/// </summary>
		TViewableObjectID GetState_ViewableObjectID();
		void SetState_Net([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
		void SetState_Component([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
		void SetState_Polygon([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
		void SetState_Coordinate([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
		void SetState_Dimension([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
		/// <summary>
		/// The raw IntPtr gets no reference counting or lifetime tracking from the runtime, unlike
		/// the interface-typed returns above.
		/// </summary>
		IntPtr I_ObjectAddress();
		/// <summary>
		/// The rectangle struct comes back by value, so its managed field layout must match the
		/// native one field for field.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable([In] TAdvPCBFileFormatVersion argVer);
		void MoveByXY([In] int argX, [In] int argY);
		void MoveToXY([In] int argX, [In] int argY);
		void RotateBy([In] double argngle);
		void FlipXY([In] int argxis, [In] TMirrorOperation argMirrOp);
		void Mirror([In] int argxis, [In] TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// A StringBuilder marshaled [In][Out] as LPWStr gives native code a wide-character buffer
		/// as large as the builder's capacity, then copies the result back. The caller must
		/// therefore size the capacity before the call; for example, new StringBuilder(512) offers
		/// room for 512 characters.
		/// </summary>
		void Export_ToParameters([In] [MarshalAs(UnmanagedType.LPWStr)] [Out] System.Text.StringBuilder argParams);
		int RequiredParamterSpace();
		void SetState_V7Layer([In] Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		/// <summary>
		/// The returned object comes back as a new COM interface pointer typed as the base
		/// primitive interface, so callers must cast it to reach rule members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();
		/// <summary>
		/// The float parameters are 4-byte singles while RotateBy takes an 8-byte double. Each type
		/// and its position in the parameter list must match the native signature exactly, or later
		/// arguments are read from the wrong offsets.
		/// </summary>
		void SetState_Preview([In] [MarshalAs(UnmanagedType.I1)] bool argEnable, [In] uint argColor, [In] float argOpacity, [In] int argz, [In] int argHeight, [In] float argsx, [In] float argsy, [In] float argSZ);
		/// <summary>
		/// Members below come from the rule side of the object. They continue the same slot
		/// sequence directly after the primitive members above.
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
		void SetState_RuleKind([In] TRuleKind argValue);
		void SetState_NetScope([In] TNetScope argValue);
		void SetState_LayerKind([In] TRuleLayerKind argValue);
		/// <summary>
		/// These two setters carry no [In] attribute, but a string parameter is marshaled in by
		/// default anyway, so the call behaves like its neighbours.
		/// </summary>
		void SetState_Comment(string argValue);
		void SetState_Name(string argValue);
		void SetState_DRCEnabled([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_DefinedByLogicalDocument([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
		ushort Priority();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid([In] TScopeKind argScopeKind);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope1Includes([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope2Includes([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool NetScopeMatches([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckBinaryScope([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckUnaryScope([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
		int GetState_CollisionExpansion();
		string GetState_DataSummaryString();
		string GetState_ShortDescriptorString();
		string GetState_ScopeDescriptorString();
		string GetState_ViolationDescriptorString([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
		/// <summary>
		/// C# overloads share a name, but COM sees two separate slots in declaration order. This
		/// first form returns a violation interface, and the next fills the supplied list and
		/// returns a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Violation ActualCheck([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		/// <summary>
		/// The argViolations list is passed as an interface pointer, so whatever native code adds
		/// to it stays visible to the caller after the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [In] [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();
		/// <summary>
		/// This export uses the same caller-sized buffer contract as Export_ToParameters: the
		/// StringBuilder's capacity must be set before the call.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([In] [MarshalAs(UnmanagedType.LPWStr)] [Out] System.Text.StringBuilder argParams);
		/// <summary>
		/// This is the final slot, so a member added below it only works if the native vtable has a
		/// matching entry at that position.
		/// </summary>
		string GetWhatsThisHelpString();
	}
}
