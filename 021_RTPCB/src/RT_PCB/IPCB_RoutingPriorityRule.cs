/*
 * Declares the COM contract through which managed code reads and writes a board rule object that
 * carries an integer routing priority. The members fall into three groups. Primitive state covers
 * board, layer, flags, attached net, component and polygon, geometry and edit calls. Rule state
 * covers scope expressions, rule kind, layer kind, name, comment and the DRC flag, and the rule
 * checks follow, with the routing priority getter and setter at the end. Because the interface is
 * IUnknown-based, each call goes through a vtable slot fixed by declaration order, so the base
 * interfaces' members are declared again here in sequence.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_PCB;

namespace RT_PCB
{
	/// <summary>
	/// The Guid is the interface identifier the runtime asks the native object for when this
	/// interface is cast to, so it must match the identifier the native side answers to.
	/// </summary>
	[Guid("1725B240-32DE-4A48-8215-8A1AF139B05D")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_RoutingPriorityRule	:     IPCB_Rule, IPCB_Primitive
	{
		/// <summary>
		/// The returned board comes back as a COM interface pointer, wrapped by the runtime in a
		/// managed wrapper.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
										 
		TObjectId GetState_ObjectID();
		
		TV6_Layer GetState_Layer();
		
		/// <summary>
		/// I1 marshals the bool as a single byte, with any nonzero byte read as true. Without it
		/// the default is a four-byte Win32 BOOL, which would not match a one-byte native flag.
		/// Every flag getter and setter below uses the same attribute.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		
		/// <summary>
		/// The index is forwarded unchanged, and no range check happens on the managed side.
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
		bool GetState_IsTestPoint_Top(  );
		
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
		/// The board and layer setters come after all the flag pairs rather than beside their
		/// getters, because position follows the native slot order, not the getter/setter pairing.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board  argBoard);
		
		void SetState_Layer(TV6_Layer argLayer);
		
		/// <summary>
		/// String results use the default COM interop marshaling, a BSTR that the marshaler
		/// converts to a managed string and frees.
		/// </summary>
		string GetState_ObjectIDString();
		
		string GetState_Identifier();		
		string GetState_DescriptorString();
		
		string GetState_DetailString();
		
		string GetState_UniqueId();
		
		string GetState_Handle();
		
		/// <summary>
		/// With [In], the string is passed one way only, and any change the native side makes is
		/// not copied back.
		/// </summary>
		void SetState_UniqueID([In] string argValue);
		
		/// <summary>
		/// Index is a ushort, so it spans 0 to 65535, while the union index is a full int.
		/// </summary>
		ushort GetState_Index();
		
		void SetState_Index( ushort argIndex);
		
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
		
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net  argValue);
		
		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component  argValue);
		
		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon  argValue);
		
		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate  argValue);
		
		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension  argValue);
		
		/// <summary>
		/// The address comes back as a bare IntPtr, so the marshaler does no wrapping or reference
		/// counting for it.
		/// </summary>
		IntPtr I_ObjectAddress();
		
		/// <summary>
		/// Basic.TCoordRect is returned by value, so its field layout has to match the native
		/// rectangle exactly.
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

		void MoveToXY( int argX, int argY);

		void RotateBy(double argngle);

		void FlipXY( int argxis, TMirrorOperation argMirrOp);

		void Mirror( int argxis, TMirrorOperation argMirrOp);

		void SwapLayerPairs();
		 
		void GraphicallyInvalidate();
		


		void BeginModify();
		

		void EndModify();
		

		void CancelModify();

		/// <summary>
		/// A StringBuilder marshaled as LPWStr is handed over as a wide-character buffer sized by
		/// the builder's capacity, and the text is copied back after the call. The capacity
		/// therefore has to be set large enough before calling, or output can be cut off.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer( Basic.TV7_Layer argL);

		Basic.TV7_Layer GetState_V7Layer();

		Basic.TCoordRect  BoundingRectangleChildren();
		 

		/// <summary>
		/// The copy is typed as IPCB_Primitive, so reaching rule members on it needs a cast, which
		/// performs a fresh interface query.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// Only the first argument is marshaled specially, as a one-byte bool; the colour, opacity,
		/// heights and scale factors pass by value in this order.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		/// <summary>
		/// The two scope expressions are separate strings, each read and written through its own
		/// getter and setter pair.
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
		
		/// <summary>
		/// Priority returns a ushort and is a different slot from GetState_RoutingPriority, which
		/// returns an int.
		/// </summary>
		ushort Priority();
		

		/// <summary>
		/// Scope checks take primitives as COM interface pointers. Scope1Includes and
		/// Scope2Includes and CheckUnaryScope each test one primitive, while NetScopeMatches and
		/// CheckBinaryScope take two.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ScopeKindIsValid( TScopeKind argScopeKind);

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
		/// C# allows these two ActualCheck overloads by their parameter lists, but COM sees them as
		/// two separate slots in declaration order. The first returns a single IPCB_Violation, and
		/// the second returns a bool and also takes an IInterfaceList.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUnary();

		/// <summary>
		/// The buffer rule for Export_ToParameters applies here as well: the builder's capacity
		/// bounds what the native side can write.
		/// </summary>
		void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

		string GetWhatsThisHelpString();
		  
		/// <summary>
		/// The routing priority pair is declared last, so it takes the final two vtable slots of
		/// this interface; any new member added above it moves these slots.
		/// </summary>
		int GetState_RoutingPriority();
		
		void SetState_RoutingPriority(int argValue);
    }
}
