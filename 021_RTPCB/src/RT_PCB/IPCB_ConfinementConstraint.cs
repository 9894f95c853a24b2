/*
 * Declares a COM-visible interface for a component confinement constraint rule on a PCB board,
 * reached through an IUnknown-based vtable. Every member call crosses the interop boundary, and
 * each argument and return value is converted as its MarshalAs attribute says. The members fall
 * into three groups: board and flag state, rule scope and checking, and confinement geometry and
 * component operations. All of them act on the one underlying object behind the reference.
 */
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	// Summary:
	//     Component Confinement Constraint Rule
	[ComVisible(true)]
	[Guid("0CBB0DFC-5FEC-47FC-B204-1F460C8BE720")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_ConfinementConstraint : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// Because the interface is IUnknown-based, each declaration's position fixes its vtable
		/// slot. Inserting, removing or reordering any member shifts every later slot and sends
		/// calls to the wrong method. COM interop builds the vtable only from the members declared
		/// here, not from the base interfaces, so every slot the object serves must appear here in
		/// order.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Board GetState_Board();
		RT_PCB.TObjectId GetState_ObjectID();
		RT_PCB.TV6_Layer GetState_Layer();
		/// <summary>
		/// UnmanagedType.I1 marshals the bool as a single byte, zero for false and nonzero for
		/// true, instead of the default COM bool form. Every flag getter and setter below uses the
		/// same attribute, so all of them agree with a one-byte layout.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		/// <summary>
		/// Each setter takes its bool with the same one-byte I1 marshaling as its getter. In this
		/// block a flag's getter and setter sit in adjacent slots.
		/// </summary>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// argIndex chooses which selection memory entry is read or written. Nothing in this
		/// declaration limits its range, so the accepted values are set by the implementation.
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
		/// These board and layer setters sit after the long flag block, not beside GetState_Board
		/// and GetState_Layer. Their slot positions depend on staying exactly here.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
		void SetState_Layer(RT_PCB.TV6_Layer argLayer);
		/// <summary>
		/// For BStr returns the marshaler converts the callee's BSTR to a managed string and frees
		/// the BSTR afterwards. A null BSTR arrives as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ObjectIDString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Identifier();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DescriptorString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DetailString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_UniqueId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Handle();
		/// <summary>
		/// [In] makes the string travel to the callee only. Nothing the other side does to the BSTR
		/// flows back to the managed string.
		/// </summary>
		void SetState_UniqueID([MarshalAs(UnmanagedType.BStr)][In] string argValue);
		/// <summary>
		/// Index is an unsigned 16-bit value, so callers must keep it within 0 to 65535.
		/// UnionIndex, next, is a signed 32-bit int.
		/// </summary>
		ushort GetState_Index();
		void SetState_Index(ushort argIndex);
		int GetState_UnionIndex();
		void SetState_UnionIndex(int argValue);
		RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		int GetState_ReliefConductorWidth();
		int GetState_ReliefEntries();
		int GetState_ReliefAirGap();
		int GetState_PasteMaskExpansion();
		int GetState_SolderMaskExpansion();
		int GetState_PowerPlaneClearance();
		int GetState_PowerPlaneReliefExpansion();
		/// <summary>
		/// Interface returns arrive as object references, and a null interface pointer comes back
		/// as null. Test the result before calling through it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Net GetState_Net();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Component GetState_Component();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Polygon GetState_Polygon();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Coordinate GetState_Coordinate();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Dimension GetState_Dimension();
		RT_PCB.TViewableObjectID GetState_ViewableObjectID();
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
		void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
		/// <summary>
		/// The address comes back as a bare IntPtr. The marshaler attaches no lifetime or ownership
		/// to it, so holding it keeps nothing alive.
		/// </summary>
		IntPtr I_ObjectAddress();
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		/// <summary>
		/// The angle goes across as an 8-byte double (R8), while SetState_Preview below passes
		/// 4-byte floats (R4). Each attribute must match the native parameter width, or the
		/// remaining arguments are read wrongly.
		/// </summary>
		void RotateBy([MarshalAs(UnmanagedType.R8)] double argngle);
		void FlipXY(int argxis, RT_PCB.TMirrorOperation argMirrOp);
		void Mirror(int argxis, RT_PCB.TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// A StringBuilder marshaled as LPWStr hands the callee a writable wide-character buffer
		/// sized by the builder's capacity. The text written there is copied back after the call.
		/// Text longer than that capacity cannot come back, so set the capacity before calling.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		int RequiredParamterSpace();
		void SetState_V7Layer(Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		/// <summary>
		/// The result is typed as IPCB_Primitive. Reaching the members declared here from it needs
		/// a cast, which for a COM object performs QueryInterface with the Guid on this interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive Replicate();
		/// <summary>
		/// All eight arguments carry explicit widths: I1 for the bool, U4 for argColor, R4 for the
		/// four floats, and plain int for argz and argHeight. Their order must match the native
		/// signature exactly.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, [MarshalAs(UnmanagedType.U4)] uint argColor, [MarshalAs(UnmanagedType.R4)] float argOpacity, int argz, int argHeight, [MarshalAs(UnmanagedType.R4)] float argsx, [MarshalAs(UnmanagedType.R4)] float argsy, [MarshalAs(UnmanagedType.R4)] float argSZ);
		/// <summary>
		/// Each scope expression has a paired setter further down, SetState_Scope1Expression and
		/// SetState_Scope2Expression. Both directions marshal the string as a BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Scope1Expression();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Scope2Expression();
		RT_PCB.TRuleKind GetState_RuleKind();
		RT_PCB.TNetScope GetState_NetScope();
		RT_PCB.TRuleLayerKind GetState_LayerKind();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Comment();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCEnabled();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DefinedByLogicalDocument();
		void SetState_Scope1Expression([MarshalAs(UnmanagedType.BStr)][In] string argValue);
		void SetState_Scope2Expression([MarshalAs(UnmanagedType.BStr)][In] string argValue);
		void SetState_RuleKind(RT_PCB.TRuleKind argValue);
		void SetState_NetScope(RT_PCB.TNetScope argValue);
		void SetState_LayerKind(RT_PCB.TRuleLayerKind argValue);
		void SetState_Comment([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
		ushort Priority();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid(RT_PCB.TScopeKind argScopeKind);
		/// <summary>
		/// These scope tests take primitives as interface pointers and return one-byte bools.
		/// Passing null sends a null pointer, and what that yields is up to the implementation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		int GetState_CollisionExpansion();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DataSummaryString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ShortDescriptorString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ScopeDescriptorString();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
		/// <summary>
		/// The two ActualCheck overloads share a name but take two consecutive vtable slots in this
		/// order. C# picks one by argument count at compile time, so swapping their declarations
		/// would swap which method each call reaches.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		/// <summary>
		/// This overload takes an IInterfaceList as a third argument and returns a one-byte bool,
		/// where the previous one returns an IPCB_Violation directly.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();
		/// <summary>
		/// This is a separate slot from Export_ToParameters above, with the same
		/// StringBuilder-as-LPWStr buffer marshaling. The buffer's capacity must be set before the
		/// call here too.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetWhatsThisHelpString();
		/// <summary>
		/// The confinement members start here. Location values are signed 32-bit ints, and each
		/// getter has a matching setter declared after the getter group.
		/// </summary>
		int GetState_XLocation();
		int GetState_YLocation();
		RT_PCB.TConfinementStyle GetState_Kind();
		RT_PCB.TV6_Layer GetState_ConstraintLayer();
		Basic.TCoordRect GetState_BoundingRectangle();
		int GetState_PointCount();
		/// <summary>
		/// Segments are read and written by int index through GetState_Segments and
		/// SetState_Segments, alongside a PointCount getter and setter. Nothing in these signatures
		/// ties the index range to PointCount, so that relation rests with the implementation.
		/// </summary>
		RT_PCB.TPolySegment GetState_Segments(int argI);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_LockComponents();
		void SetState_XLocation(int argX);
		void SetState_YLocation(int argY);
		void SetState_Kind(RT_PCB.TConfinementStyle argValue);
		void SetState_ConstraintLayer(RT_PCB.TV6_Layer argValue);
		void SetState_BoundingRectangle(Basic.TCoordRect argBR);
		void SetState_PointCount(int argValue);
		void SetState_Segments(int argI, RT_PCB.TPolySegment argValue);
		void SetState_LockComponents([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The pivot goes first as two ints, then the angle as an R8 double. RotateBy above takes
		/// only the angle.
		/// </summary>
		void RotateAroundXY(int argX, int argY, [MarshalAs(UnmanagedType.R8)] double argngle);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ArrangeComponents();
		/// <summary>
		/// The caller supplies the IInterfaceList, which is passed as an interface pointer, so
		/// items the implementation adds are visible through the same object after the call. The
		/// one-byte bool result is reported separately from the list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetConfinedComponents([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argComponents);
	}
}
