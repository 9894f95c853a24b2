/*
 * Exposes a native PCB rule object to managed code as a COM interface. It covers several groups of
 * members: primitive state (flags, layer, board and net/component/polygon links, identifiers),
 * geometry (bounding rectangles, move, rotate, flip, mirror), export to a parameter buffer, and
 * rule members (scope expressions, rule kind, net scope, priority, scope tests, violation checks).
 * No state lives on the managed side. Each call goes through a runtime callable wrapper to the
 * native vtable slot matching the member's position. Booleans, object references and strings are
 * converted by the interop marshaler as each attribute directs.
 */
namespace RT_PCB
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Because the interface is IUnknown-based, the runtime calls each member purely by vtable
	/// position: GetState_Board takes the first slot after the three IUnknown methods, and each
	/// later member takes the next. Listing IPCB_Rule and IPCB_Primitive as bases does not place
	/// their members in this vtable, so every slot the native object has must be declared here in
	/// native order. Reordering, inserting or removing a member shifts all later slots. The Guid is
	/// the IID the runtime uses when querying the native object.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("416E5B1E-89E6-41B3-97F1-BC446F21BD35")]
	public interface IPCB_ModifiedPolygonRule : IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// The board crosses as a COM interface pointer. It arrives wrapped in a runtime callable
		/// wrapper, and a null pointer comes back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
		TObjectId GetState_ObjectID();
		TV6_Layer GetState_Layer();
		/// <summary>
		/// I1 marshals the bool as a single byte, where zero is false and any other value is true.
		/// Without it, the default four-byte Win32 BOOL would be read, and the native return would
		/// be misread.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// argIndex picks one of several selection-memory entries. Nothing on the managed side
		/// checks its range; the native object decides what is valid.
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
		// PARAMETERS
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		void SetState_Layer(TV6_Layer argLayer);
		/// <summary>
		/// Strings returned without a MarshalAs attribute use the default COM interface marshaling,
		/// BSTR. The marshaler copies each one into a managed string and frees the native copy.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		/// <summary>
		/// [In] makes the string travel to the native side only, so nothing the callee does to it
		/// is copied back.
		/// </summary>
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// The index is a 16-bit unsigned value from 0 to 65535. A managed int must be cast down
		/// before SetState_Index, which drops any higher bits.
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
		/// <summary>
		/// The linked net, component, polygon, coordinate and dimension objects all come back as
		/// interface pointers, and a null pointer becomes null.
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
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
		// METHODS
		IntPtr I_ObjectAddress();
		/// <summary>
		/// Each bounding-rectangle variant is its own slot and returns the TCoordRect struct by
		/// value, so the caller gets a copy.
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
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		void RotateBy(double argngle);
		void FlipXY(int argxis, TMirrorOperation argMirrOp);
		void Mirror(int argxis, TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		/// <summary>
		/// BeginModify, EndModify and CancelModify are three adjacent slots. This declaration
		/// enforces no order among them, so any pairing the native object relies on must be kept by
		/// the callers.
		/// </summary>
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// A StringBuilder marshaled as LPWStr is a caller-owned UTF-16 buffer. The marshaler
		/// passes a buffer sized to the builder's capacity and copies the text back up to the first
		/// null, so the capacity must be set large enough before the call.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		int RequiredParamterSpace();
        /// <summary>
        /// The V7 layer getter and setter are separate slots from the V6 layer pair above. Each
        /// takes or returns its own enum type by value.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();
		/// <summary>
		/// The eight arguments go by value in exactly this order. argColor is a 32-bit unsigned
		/// value, and the float arguments are single precision, so doubles must be narrowed first.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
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
		/// <summary>
		/// Scope expressions are sent as one-way [In] strings. The SetState_Comment and
		/// SetState_Name setters below get the same default marshaling without the attribute.
		/// </summary>
		void SetState_Scope1Expression([In] string argValue);
		void SetState_Scope2Expression([In] string argValue);
		void SetState_RuleKind(TRuleKind argValue);
		void SetState_NetScope(TNetScope argValue);
		void SetState_LayerKind(TRuleLayerKind argValue);
		void SetState_Comment(string argValue);
		void SetState_Name(string argValue);
		void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Priority is a 16-bit unsigned value, so it ranges from 0 to 65535.
		/// </summary>
		ushort Priority();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid(TScopeKind argScopeKind);
		/// <summary>
		/// Each scope test takes primitives as interface pointers and returns a one-byte bool, like
		/// the flag getters above.
		/// </summary>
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
		/// The two ActualCheck overloads occupy two consecutive slots in this order, and C# picks
		/// between them by argument count. This first form returns a single violation interface,
		/// which is null when the native side returns a null pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		/// <summary>
		/// This second form takes an IInterfaceList as an interface pointer to the caller's list
		/// object and returns a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();
		/// <summary>
		/// This export uses its own slot but the same buffer rules as Export_ToParameters: the
		/// builder's capacity must be set before the call.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		string GetWhatsThisHelpString();
		/// <summary>
		/// The AllowModified and AllowShelved pairs hold the last slots. Members the native object
		/// gains later must be appended after SetState_AllowShelved so that every earlier slot
		/// stays in place.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowModified();
		void SetState_AllowModified([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowShelved();
		void SetState_AllowShelved([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
