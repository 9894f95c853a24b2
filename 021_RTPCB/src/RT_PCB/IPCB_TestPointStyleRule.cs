/*
 * Declares the COM contract through which managed code reads and changes a test point style rule
 * object held by the host, calling through an interface pointer the host supplies. The interface
 * is IUnknown-based, so each call goes to a native slot chosen only by the method's position in
 * this declaration. The C# base list does not add IPCB_Rule or IPCB_Primitive methods to this
 * interface's slots, so every method reached through this pointer is declared here in slot order:
 * first general object members, then rule members, then the test point style getters and setters.
 * Booleans cross as single bytes, objects as interface pointers, strings as BSTRs, and numbers,
 * enums and structs by value.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Interface IPCB_TestPointStyleRule
    /// </summary>
    [

    Guid("F4890C7A-0D36-4856-8BDA-A634BE48573B"),
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    
    ]
    public interface IPCB_TestPointStyleRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// Slot order starts here. The first declared method follows the three IUnknown slots, and
        /// each later declaration takes the next slot. Inserting, removing or reordering any member
        /// therefore sends every call below it to a different native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
		TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
		/// <summary>
		/// MarshalAs I1 makes the runtime read the result as one byte, with any nonzero value
		/// meaning true. Without it, a bool in a COM interface method is marshaled as a two-byte
		/// VARIANT_BOOL, which is a different width.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
		/// <summary>
		/// The setters pass the flag as one byte: 1 for true, 0 for false.
		/// </summary>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// The runtime does not check the index in any way. Whatever int the caller passes,
		/// including a negative one, reaches the host unchanged.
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
		/// <summary>
		/// The Enabled variants below are separate slots with separate getter and setter pairs.
		/// Setting one of them does not call any of the others through this interface.
		/// </summary>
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
        /// The runtime passes the board's COM interface pointer. A null reference is sent as a null
        /// pointer.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		void SetState_Layer(TV6_Layer argLayer);
		/// <summary>
		/// String results have no MarshalAs attribute, so they use the COM interop default, a BSTR.
		/// The runtime copies each into a managed string and frees the native copy.
		/// </summary>
		string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
		/// <summary>
		/// The [In] string is sent as a BSTR that the runtime allocates before the call and
		/// releases after it.
		/// </summary>
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// The index crosses as an unsigned 16-bit value, so only 0 to 65535 can be expressed.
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
        /// Returned objects are wrapped for managed use. If the host returns a null pointer, the
        /// caller receives null and must check for it before use.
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
        /// <summary>
        /// The address comes back as a bare IntPtr, which the runtime does not reference count. It
        /// stays meaningful only while the host object itself is alive.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        /// <summary>
        /// The rectangle struct is returned by value, so its managed field layout must match the
        /// host's for the values to arrive intact.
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
        /// The builder's buffer is passed as a wide-character pointer, and the text the host writes
        /// is copied back. Create the builder with enough capacity before the call, because the
        /// capacity bounds what can be returned.
        /// </summary>
        void Export_ToParameters(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams
        );
        int RequiredParamterSpace();
		void SetState_V7Layer(Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// The eight arguments are passed positionally, with the floats as 32-bit values and the
        /// bool as one byte. Swapping two arguments of the same type, such as two of the floats,
        /// still compiles but delivers each value to the wrong parameter.
        /// </summary>
        void SetState_Preview(
            [MarshalAs(UnmanagedType.I1)] bool argEnable,
            uint argColor,
            float argOpacity,
            int argz,
            int argHeight,
            float argsx,
            float argsy,
            float argSZ
        );
        /// <summary>
        /// The rule-level members continue the same slot sequence, so they stay after every member
        /// above.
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
        /// <summary>
        /// These two strings lack [In] but still pass in one direction only, because string
        /// parameters are in-only by default.
        /// </summary>
        void SetState_Comment(string argValue);
        void SetState_Name(string argValue);
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Priority comes back as an unsigned 16-bit value.
        /// </summary>
        ushort Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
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
        /// The two ActualCheck overloads occupy two consecutive slots. C# picks one by argument
        /// count at compile time, and that choice fixes which slot is called. The two-argument form
        /// returns a violation object, or null if the host returns a null pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// The three-argument form returns a one-byte bool and takes an rt_basic list as an
        /// interface pointer, so the result and any list contents travel separately.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// This method has the same shape as Export_ToParameters but its own slot, and the same
        /// rule applies: size the builder before calling.
        /// </summary>
        void Export_ToParameters_IPCB_Rule(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams
        );
        string GetWhatsThisHelpString();
        /// <summary>
        /// The test point style members begin here and continue the same slot sequence.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TestpointUnderComponent();
        /// <summary>
        /// Each limit has its own int getter, with a matching setter further down. This declaration
        /// carries no check that the minimum, preferred and maximum values stay in order.
        /// </summary>
        int GetState_MinSize();
        int GetState_MaxSize();
        int GetState_PreferedSize();
        int GetState_MinHoleSize();
        int GetState_MaxHoleSize();
        int GetState_PreferedHoleSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseGrid();
        /// <summary>
        /// The grid origin is a struct returned by value, so its layout must match the host's.
        /// </summary>
        TCoordPoint GetState_GridOrigin();
        int GetState_TestpointGrid();
        int GetState_GridTolerance();
        int GetState_MinSpacing();
        int GetState_CompBodyClearance();
        int GetState_BoardEdgeClearance();
        /// <summary>
        /// The allowed-side set is passed by value in both directions, so the managed type's size
        /// must equal the host's.
        /// </summary>
        TTestpointAllowedSideSet GetState_AllowedSide();
        /// <summary>
        /// Setters are listed after all the getters, unlike the flag pairs above, which alternate.
        /// Keep each group in place: moving a setter next to its getter changes the slots of
        /// everything between them.
        /// </summary>
        void SetState_TestpointUnderComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_MinSize(int argValue);
        void SetState_MaxSize(int argValue);
        void SetState_PreferedSize(int argValue);
        void SetState_MinHoleSize(int argValue);
        void SetState_MaxHoleSize(int argValue);
        void SetState_PreferedHoleSize(int argValue);
        void SetState_UseGrid([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GridOrigin(TCoordPoint argValue);
        void SetState_TestpointGrid(int argValue);
        void SetState_GridTolerance(int argValue);
        void SetState_MinSpacing(int argValue);
        void SetState_CompBodyClearance(int argValue);
        void SetState_BoardEdgeClearance(int argValue);
        void SetState_AllowedSide(TTestpointAllowedSideSet argValue);
        /// <summary>
        /// The two distance members come last, as get, get, set, set. New members can only be added
        /// after them without shifting existing slots.
        /// </summary>
        int GetState_DistanceToViaHoleCenter();
        int GetState_DistanceToPadHoleCenter();
        void SetState_DistanceToViaHoleCenter(int argValue);
        void SetState_DistanceToPadHoleCenter(int argValue);
    }
}
