/*
 * Declares the COM binding through which managed code drives a native design-rule object that
 * holds a single double maximum. It covers the shared primitive state (board, layer, flags, owning
 * net and other parents, geometry and editing), the shared rule state (scopes, kind, name,
 * checking) and the maximum accessor pair. No logic lives here. Each call crosses into the native
 * object, and the runtime matches each method to a vtable slot by its position in this
 * declaration. Booleans are marshalled as one byte, object references as interface pointers, and
 * strings by the COM default.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;



namespace RT_PCB
{
	/// <summary>
	/// The GUID is the interface ID that a cast to this type passes to QueryInterface, so changing
	/// it makes casts of existing native objects fail. IUnknown-based means calls bind early
	/// through vtable slots after IUnknown's three, with no IDispatch name lookup.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("6B978586-E7F5-4C8E-B36A-F2F289F510B1")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_MaxUndershootRise : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// The native interface pointer is wrapped in a runtime callable wrapper, and a null
		/// pointer comes back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Board GetState_Board();
		RT_PCB.TObjectId GetState_ObjectID();
		RT_PCB.TV6_Layer GetState_Layer();
		/// <summary>
		/// I1 marshals the bool as one byte. Without it the marshaller would use a four-byte Win32
		/// BOOL, which would not match the native signature.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		/// <summary>
		/// The same one-byte rule applies to bool parameters, so every setter below carries the
		/// attribute as well.
		/// </summary>
		void SetState_Selected([In, MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute([In, MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// The index is passed straight through, and nothing on the managed side checks its range.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory([In] int argIndex);
		void SetState_InSelectionMemory([In] int argIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();
		void SetState_PadCacheRobotFlag([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();
		void SetState_Enabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();
		void SetState_Enabled_Direct([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();
		void SetState_Enabled_vNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();
		void SetState_Enabled_vPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();
		void SetState_Enabled_vComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();
		void SetState_Enabled_vCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();
		void SetState_Enabled_vDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();
		void SetState_Used([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();
		void SetState_DRCError([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();
		void SetState_MiscFlag1([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();
		void SetState_MiscFlag2([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();
		void SetState_MiscFlag3([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();
		void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();
		void SetState_Moveable([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();
		void SetState_UserRouted([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();
		void SetState_TearDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();
		void SetState_IsTenting([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();
		void SetState_IsTenting_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();
		void SetState_IsTenting_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();
		void SetState_IsTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();
		void SetState_IsTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();
		void SetState_IsAssyTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();
		void SetState_IsAssyTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();
		void SetState_IsKeepout([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();
		void SetState_AllowGlobalEdit([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();
		void SetState_PolygonOutline([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();
		void SetState_InBoard([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();
		void SetState_InPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();
		void SetState_InComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();
		void SetState_InNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();
		void SetState_InCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();
		void SetState_InDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();
		void SetState_DrawAsPreview([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
		/// <summary>
		/// This setter is not placed next to its getter, GetState_Board, and its slot position
		/// matters more than grouping, so it must stay here.
		/// </summary>
		void SetState_Board([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
		void SetState_Layer([In] RT_PCB.TV6_Layer argLayer);
		/// <summary>
		/// String returns come back as BSTRs. The marshaller copies each into a managed string and
		/// frees the native one.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		/// <summary>
		/// The managed string is marshalled in as a BSTR for the duration of the call only.
		/// </summary>
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// ushort limits the index to 0 to 65535.
		/// </summary>
		ushort GetState_Index();
		void SetState_Index([In] ushort argIndex);
		int GetState_UnionIndex();
		void SetState_UnionIndex([In] int argValue);
		RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		int GetState_ReliefConductorWidth();
		int GetState_ReliefEntries();
		int GetState_ReliefAirGap();
		int GetState_PasteMaskExpansion();
		int GetState_SolderMaskExpansion();
		int GetState_PowerPlaneClearance();
		int GetState_PowerPlaneReliefExpansion();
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
		void SetState_Net([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
		void SetState_Component([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
		void SetState_Polygon([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
		void SetState_Coordinate([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
		void SetState_Dimension([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
		/// <summary>
		/// Returns a raw address. An IntPtr does not keep the native object alive or track its
		/// lifetime.
		/// </summary>
		IntPtr I_ObjectAddress();
		/// <summary>
		/// The rectangle is returned by value, so the struct layout of Basic.TCoordRect must match
		/// the native one field for field.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable([In] RT_PCB.TAdvPCBFileFormatVersion argVer);
		/// <summary>
		/// Both coordinates are plain ints passed by value. The native side applies them, and no
		/// range check happens here.
		/// </summary>
		void MoveByXY([In] int argX, [In] int argY);
		void MoveToXY([In] int argX, [In] int argY);
		/// <summary>
		/// The angle crosses as an 8-byte double.
		/// </summary>
		void RotateBy([In] double argngle);
		void FlipXY([In] int argxis, [In] RT_PCB.TMirrorOperation argMirrOp);
		void Mirror([In] int argxis, [In] RT_PCB.TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// With [In, Out] and LPWStr, the marshaller passes a UTF-16 buffer sized from the
		/// StringBuilder's capacity and copies the written text back afterwards. The builder
		/// therefore needs enough capacity before the call.
		/// </summary>
		void Export_ToParameters([In, Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		/// <summary>
		/// Returns a plain int. The name is kept as declared because it is bound by slot, not by
		/// spelling.
		/// </summary>
		int RequiredParamterSpace();
		void SetState_V7Layer([In] Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive Replicate();
		/// <summary>
		/// The eight arguments go by value in this order. float is 4 bytes and uint is 32 bits, and
		/// the native parameter list must line up exactly.
		/// </summary>
		void SetState_Preview([In, MarshalAs(UnmanagedType.I1)] bool argEnable, [In] uint argColor, [In] float argOpacity, [In] int argz, [In] int argHeight, [In] float argsx, [In] float argsy, [In] float argSZ);
		/// <summary>
		/// The rule-specific members begin here, still in slot order after the primitive members
		/// above.
		/// </summary>
		string GetState_Scope1Expression();
		string GetState_Scope2Expression();
		/// <summary>
		/// Enum returns cross as their underlying integer values, so the enum definitions must
		/// agree with the native numbering.
		/// </summary>
		RT_PCB.TRuleKind GetState_RuleKind();
		RT_PCB.TNetScope GetState_NetScope();
		RT_PCB.TRuleLayerKind GetState_LayerKind();
		string GetState_Comment();
		string GetState_Name();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCEnabled();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DefinedByLogicalDocument();
		/// <summary>
		/// Scope expressions are passed in as BSTR strings.
		/// </summary>
		void SetState_Scope1Expression([In] string argValue);
		void SetState_Scope2Expression([In] string argValue);
		void SetState_RuleKind([In] RT_PCB.TRuleKind argValue);
		void SetState_NetScope([In] RT_PCB.TNetScope argValue);
		void SetState_LayerKind([In] RT_PCB.TRuleLayerKind argValue);
		void SetState_Comment([In] string argValue);
		void SetState_Name([In] string argValue);
		void SetState_DRCEnabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_DefinedByLogicalDocument([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// ushort limits the returned priority to 0 to 65535.
		/// </summary>
		ushort Priority();
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid([In] RT_PCB.TScopeKind argScopeKind);
		/// <summary>
		/// Passes the primitive across as an interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope1Includes([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool Scope2Includes([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		[return: MarshalAs(UnmanagedType.I1)]
		bool NetScopeMatches([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckBinaryScope([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CheckUnaryScope([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		int GetState_CollisionExpansion();
		string GetState_DataSummaryString();
		string GetState_ShortDescriptorString();
		string GetState_ScopeDescriptorString();
		string GetState_ViolationDescriptorString([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
		/// <summary>
		/// C# allows both ActualCheck overloads under one name, but each takes its own vtable slot
		/// in declared order. This one returns a violation interface, or null when the native side
		/// returns a null pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Violation ActualCheck([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
		/// <summary>
		/// This overload passes a list interface into which the native side can put results, and
		/// returns a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();
		/// <summary>
		/// Uses the same caller-sized UTF-16 buffer contract as Export_ToParameters, so the
		/// builder's capacity must be set before the call.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([In, Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		string GetWhatsThisHelpString();
		/// <summary>
		/// The maximum crosses as a double. This getter and the following setter are the only
		/// members not shared through the primitive and rule members above.
		/// </summary>
		double GetState_Maximum();
		/// <summary>
		/// The value is passed by value, and any limits are enforced only by the native object.
		/// </summary>
		void SetState_Maximum([In] double argValue);
	}
}
