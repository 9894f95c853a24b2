/*
 * Declares the managed side of a native COM interface that C# code calls through a
 * runtime-supplied wrapper, so nothing here runs managed logic. The members fall into three
 * groups: object-state getters and setters with geometry and edit calls, then rule scope,
 * description and checking calls, then a single integer minimum with its getter and setter.
 * Because the interface is IUnknown-based, each method maps to a vtable slot in declaration order.
 * That includes the members also reachable through IPCB_Rule and IPCB_Primitive, since managed
 * interface inheritance adds no slots to a COM vtable.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	/// <summary>
	/// The Guid is the interface ID passed to QueryInterface when a native object is cast to this
	/// type, so it must match the native side exactly. InterfaceIsIUnknown gives a plain vtable
	/// with no IDispatch slots.
	/// </summary>
	[Guid("9B0F56BB-8463-4C49-AD71-36BF95CC866A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_MinimumAnnularRing : IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// Declaration order is the vtable layout, so inserting, removing or reordering any member
		/// here shifts every later slot and calls the wrong native method. Interface-typed returns
		/// arrive as COM pointers wrapped in runtime callable wrappers.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// UnmanagedType.I1 marshals the bool as one byte; without it COM interop would use the
		/// two-byte VARIANT_BOOL, and the native side would read or write the wrong width.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		/// <summary>
		/// Each setter's bool parameter carries the same I1 marshalling as its getter's return, and
		/// the two must be changed together to stay in step with the native signatures.
		/// </summary>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// The flag is looked up by an int index chosen by the caller; this declaration puts no
		/// bound on that index.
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
		/// The board is passed as a COM interface pointer, so any object implementing IPCB_Board
		/// through COM can be handed over.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Strings returned without a MarshalAs attribute use the COM default of BSTR, which the
		/// marshaller turns into a managed string and then frees.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// The [In] attribute makes the string cross in one direction only, so nothing the native
		/// side does to the buffer comes back.
		/// </summary>
		void SetState_UniqueID([In] String argValue);

		/// <summary>
		/// UInt16 is an unsigned two-byte value, so the index ranges from 0 to 65535; passing a
		/// larger int needs an explicit cast that wraps, for example 65536 becomes 0.
		/// </summary>
		UInt16 GetState_Index();

		void SetState_Index(UInt16 argIndex);

		Int32 GetState_UnionIndex();

		void SetState_UnionIndex(Int32 argValue);

		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		Int32 GetState_ReliefConductorWidth();

		Int32 GetState_ReliefEntries();

		Int32 GetState_ReliefAirGap();

		Int32 GetState_PasteMaskExpansion();

		Int32 GetState_SolderMaskExpansion();

		Int32 GetState_PowerPlaneClearance();

		Int32 GetState_PowerPlaneReliefExpansion();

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
		/// The returned IntPtr is a raw address that neither the marshaller nor the garbage
		/// collector tracks; its lifetime depends on the native object.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// The rectangle struct is returned by value, so its field layout must match the native
		/// struct byte for byte.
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

		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// The StringBuilder is marshalled as a writable wide-character buffer sized by its
		/// Capacity, so the caller must set enough capacity before the call. Text written past that
		/// size is not captured.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(Basic.TV7_Layer argL);

		Basic.TV7_Layer GetState_V7Layer();

		Basic.TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// The result comes back as a new IPCB_Primitive interface pointer rather than this
		/// interface type, so callers must cast it to reach rule members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// All eight arguments go across by position as plain values: a one-byte bool, a uint, two
		/// ints and four floats. Swapping two same-typed arguments compiles but passes the wrong
		/// values.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		/// <summary>
		/// From here the members read and write rule settings. They still sit in this interface's
		/// own vtable after all the primitive members above.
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

		void SetState_Scope1Expression([In] String argValue);

		void SetState_Scope2Expression([In] String argValue);

		void SetState_RuleKind(TRuleKind argValue);

		void SetState_NetScope(TNetScope argValue);

		void SetState_LayerKind(TRuleLayerKind argValue);

		/// <summary>
		/// A string parameter without attributes still defaults to in-only BSTR marshalling, so
		/// this behaves like the [In] setters above.
		/// </summary>
		void SetState_Comment(string argValue);

		void SetState_Name(string argValue);

		void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

		UInt16 Priority();

		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid(TScopeKind argScopeKind);

		/// <summary>
		/// Each scope test receives the primitive as a COM interface pointer and returns a one-byte
		/// bool computed entirely on the native side.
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

		Int32 GetState_CollisionExpansion();

		String GetState_DataSummaryString();

		String GetState_ShortDescriptorString();

		String GetState_ScopeDescriptorString();

		String GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

		/// <summary>
		/// Two ActualCheck overloads share a name in C#, but each takes its own vtable slot in
		/// declaration order. This one returns a violation interface, which may be null when there
		/// is nothing to report.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

		/// <summary>
		/// This overload adds results to the caller-supplied interface list and returns a one-byte
		/// bool, so the caller must create the list before calling.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();

		/// <summary>
		/// This is a separate vtable slot from Export_ToParameters above, with the same buffer
		/// rules: the StringBuilder capacity must be large enough beforehand.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

		String GetWhatsThisHelpString();

		/// <summary>
		/// The minimum is a signed four-byte integer with no range checked in this declaration.
		/// These last two slots come after every inherited-shaped member, so they stay correct only
		/// while everything above keeps its order.
		/// </summary>
		Int32 GetState_Minimum();

		void SetState_Minimum(Int32 argValue);
	}
}
