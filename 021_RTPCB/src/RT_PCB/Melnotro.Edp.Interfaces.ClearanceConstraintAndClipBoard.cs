/*
 * Declares two IUnknown-based COM interfaces, one for a clearance constraint and one for a
 * clipboard, so that managed code can call methods on native objects; there is no managed
 * implementation logic here. Each call is routed through the native object's vtable, and the slot
 * is chosen by the member's position in its declaration, so member order and signatures form the
 * binary contract. Marshaling attributes fix how values cross the boundary: bools as single bytes,
 * object references as COM interface pointers, and text as returned strings or as caller-supplied
 * character buffers. No state is kept on the managed side, so every get and set reaches the native
 * object.
 */
using Basic;

namespace RT_PCB
{
	using System;
	using System.Text;
	using System.Runtime.InteropServices;
	using rt_basic;

	/// <summary>
	/// ComVisible and the Guid give the interface its COM identity. Casting a runtime-callable
	/// wrapper to this type issues QueryInterface with this Guid, so changing the Guid makes the
	/// cast fail with InvalidCastException, even when the native object has the same methods.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("2D455AC5-0388-4723-BC5E-DEB9A53FAAC3")]
	public interface IPCB_ClearanceConstraint : IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// As the first declared member, this occupies the first slot after QueryInterface, AddRef
		/// and Release. Inserting a member above it would shift every later call onto the wrong
		/// native method.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
		TObjectId GetState_ObjectID();
		TV6_Layer GetState_Layer();
		/// <summary>
		/// UnmanagedType.I1 passes the bool as a single byte, where zero is false and any nonzero
		/// value reads as true. Without it, the default interop bool is wider than one byte, and
		/// the native method would read or return the wrong size.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// The getter and setter take the same index as a 32-bit int passed by value. Nothing on
		/// the managed side checks its range, so an out-of-range value reaches the native method
		/// unchanged.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory([In] int argIndex);
		void SetState_InSelectionMemory([In] int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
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
		/// Setters that take interface references pass them as COM interface pointers. Passing null
		/// sends a null pointer, and what happens then is decided by the native object, not by this
		/// declaration.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		void SetState_Layer([In] TV6_Layer argLayer);
		/// <summary>
		/// These string results use the default COM string marshaling: the runtime copies the
		/// native string into a new managed string and frees the native copy. The caller gets an
		/// ordinary string with no buffer to manage.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// The index crosses as an unsigned 16-bit value, so only 0 through 65535 can be passed or
		/// returned, and a C# caller holding an int must cast it explicitly.
		/// </summary>
		ushort GetState_Index();
		void SetState_Index([In] ushort argIndex);
		int GetState_UnionIndex();
		void SetState_UnionIndex([In] int argValue);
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
		/// The address comes back as a raw IntPtr with no marshaling or lifetime tracking. It has
		/// meaning only while the native object stays alive.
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
		/// The StringBuilder is marshaled as a UTF-16 buffer whose size comes from its Capacity.
		/// The native side writes into that buffer, and the text is copied back on return. The
		/// caller has to give the builder enough capacity before the call, because that capacity
		/// limits what can come back.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		int RequiredParamterSpace();
		void SetState_V7Layer([In] TV7_Layer argL);
		TV7_Layer GetState_V7Layer();
		TCoordRect BoundingRectangleChildren();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();
		/// <summary>
		/// All eight arguments are passed by value in declaration order. Parameter names are not
		/// checked across the boundary, so swapping parameters of the same type, such as the float
		/// ones, would silently send values to the wrong native parameters.
		/// </summary>
		void SetState_Preview([In, MarshalAs(UnmanagedType.I1)] bool argEnable, [In] UInt32 argColor, [In] float argOpacity, [In] int argz, [In] int argHeight, [In] float argsx, [In] float argsy, [In] float argSZ);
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
		void SetState_Comment(string argValue);
		void SetState_Name([In] string argValue);
		void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Priority comes back as an unsigned 16-bit value, so its range is 0 through 65535.
		/// </summary>
		ushort Priority();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid([In] TScopeKind argScopeKind);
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
		/// The two ActualCheck overloads take two consecutive slots in this order. C# picks an
		/// overload by its arguments, but the native side sees only slot positions, so swapping
		/// these two declarations would send each call to the other native method.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();
		void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		string GetWhatsThisHelpString();
		int GetState_Gap();
		void SetState_Gap([In] int argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool PrimitivesViolate([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		TClearanceConstraintMode GetState_Mode();
		/// <summary>
		/// SetClearance and GetClearance each have an overload for a primitive pair and one for an
		/// id pair, and each overload has its own slot in this order. The int clearance value
		/// crosses unchanged, so no sign or range check happens on the managed side.
		/// </summary>
		void SetClearance([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [In] int argValue);
		void SetClearance([In] TObjectClearanceId argObj1, [In] TObjectClearanceId argObj2, [In] int argValue);
		int GetClearance([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
		int GetClearance([In] TObjectClearanceId argP1, [In] TObjectClearanceId argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IgnorePadToPad();
		void SetState_IgnorePadToPad([MarshalAs(UnmanagedType.I1)] bool argValue);
	}

	/// <summary>
	/// This interface has its own Guid, so a native object is cast to it through a separate
	/// QueryInterface, independently of IPCB_ClearanceConstraint.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("08FF613C-97DA-4E59-9F54-4EC1A49F7A6C")]
	public interface IPCB_ClipBoard
	{
		/// <summary>
		/// As the only declared member, this takes the first slot after the IUnknown methods. The
		/// object-set argument is passed by value, and the count returns as a 32-bit int.
		/// </summary>
		int GetPrimitiveCount([In] TObjectSet argObjSet);
	}
}
