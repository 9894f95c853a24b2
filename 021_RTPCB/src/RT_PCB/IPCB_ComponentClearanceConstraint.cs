/*
 * Declares the COM contract through which managed code reaches a native component clearance rule
 * object. The interface is IUnknown-based, so the runtime builds its vtable only from the members
 * declared here, in declaration order. Inheriting IPCB_Rule and IPCB_Primitive adds no slots to
 * that table, which is why every method served through this interface has to be listed here in the
 * native object's own order. The early members read and set flags, identity and placement, the
 * middle members deal with scope expressions and checking, and the last members hold the clearance
 * settings. Adding, removing or reordering any member shifts every later slot, so calls would land
 * on the wrong native method.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID used when QueryInterface is called. The native object must
    /// answer to this exact ID, or casting it to this interface throws InvalidCastException.
    /// </summary>
    [ComVisible(true), Guid("CCE500DD-2AD5-428D-99AB-60B273251956"),InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ComponentClearanceConstraint : IPCB_Rule, IPCB_Primitive
{

	
        /// <summary>
        /// Interface-typed results such as the board come back as runtime callable wrappers around
        /// native objects. They can be null when the native side returns no object.
        /// </summary>
        IPCB_Board GetState_Board();
    
		
        TObjectId GetState_ObjectID();
    
		
        TV6_Layer GetState_Layer();
    
		/// <summary>
		/// The return is marshaled as a single byte rather than the default four-byte Win32 BOOL,
		/// so the native method must return a one-byte boolean. Any nonzero byte reads as true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Selected();
    
		
        /// <summary>
        /// Boolean arguments are likewise sent as one byte, 1 for true and 0 for false. The same I1
        /// pattern repeats for every flag pair below.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] Boolean argb);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsPreRoute();
    
		
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] Boolean argb);
    
		/// <summary>
		/// argIndex picks one slot of the selection memory. Nothing on this side checks its range,
		/// so an out-of-range index is left to the native object to handle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InSelectionMemory(Int32 argIndex);
    
		
        void SetState_InSelectionMemory(Int32 argIndex, [MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_PadCacheRobotFlag();
    
		
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled();
    
		
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_Direct();
    
		
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_vNet();
    
		
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_vPolygon();
    
		
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_vComponent();
    
		
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_vCoordinate();
    
		
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Enabled_vDimension();
    
		
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Used();
    
		
        void SetState_Used([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DRCError();
    
		
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_MiscFlag1();
    
		
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_MiscFlag2();
    
		
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_MiscFlag3();
    
		
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_EnableDraw();
    
		
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_Moveable();
    
		
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_UserRouted();
    
		
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_TearDrop();
    
		
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsTenting();
    
		
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsTenting_Top();
    
		
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsTenting_Bottom();
    
		
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsTestPoint_Top();
    
		
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsTestPoint_Bottom();
    
		
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsAssyTestPoint_Top();
    
		
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsAssyTestPoint_Bottom();
    
		
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsKeepout();
    
		
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_AllowGlobalEdit();
    
		
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_PolygonOutline();
    
		
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InBoard();
    
		
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InPolygon();
    
		
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InComponent();
    
		
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InNet();
    
		
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InCoordinate();
    
		
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_InDimension();
    
		
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DrawAsPreview();
    
		
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		/// <summary>
		/// This getter has no matching setter, and the next slot is SetState_Board, so slots do not
		/// follow strict get/set pairing. Keep every declaration where it is.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsElectricalPrim();
    
		
        void SetState_Board(IPCB_Board argBoard);
    
		
        void SetState_Layer(TV6_Layer argLayer);
    
		
        /// <summary>
        /// String results use the default COM string marshaling: the returned BSTR is copied into a
        /// managed string and then freed, so the caller holds no native memory afterward.
        /// </summary>
        String GetState_ObjectIDString();
    
		
        String GetState_Identifier();
    
		
        String GetState_DescriptorString();
    
		
        String GetState_DetailString();
    
		
        String GetState_UniqueId();
    
		
        String GetState_Handle();
    
		
        /// <summary>
        /// The [In] attribute marshals the string one way only, so any change the native side makes
        /// to it is not copied back to the caller.
        /// </summary>
        void SetState_UniqueID([In] String argValue);
    
		
        /// <summary>
        /// The index is an unsigned 16-bit value, so it ranges from 0 to 65535, and a larger number
        /// cannot be passed without a cast that truncates it.
        /// </summary>
        UInt16 GetState_Index();
    
		
        void SetState_Index(UInt16 argIndex);
    
		
        int GetState_UnionIndex();
    
		
        void SetState_UnionIndex(int argValue);
    
		
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
    
		
        Int32 GetState_ReliefConductorWidth();
    
		
        int GetState_ReliefEntries();
    
		
        Int32 GetState_ReliefAirGap();
    
		
        Int32 GetState_PasteMaskExpansion();
    
		
        Int32 GetState_SolderMaskExpansion();
    
		
        Int32 GetState_PowerPlaneClearance();
    
		
        Int32 GetState_PowerPlaneReliefExpansion();
    
		
        IPCB_Net GetState_Net();
    
		
        IPCB_Component GetState_Component();
    
		
        IPCB_Polygon GetState_Polygon();
    
		
        IPCB_Coordinate GetState_Coordinate();
    
		
        IPCB_Dimension GetState_Dimension();
    
		
        TViewableObjectID GetState_ViewableObjectID();
    
		
        void SetState_Net(IPCB_Net argValue);
    
		
        void SetState_Component(IPCB_Component argValue);
    
		
        void SetState_Polygon(IPCB_Polygon argValue);
    
		
        void SetState_Coordinate(IPCB_Coordinate argValue);
    
		
        void SetState_Dimension(IPCB_Dimension argValue);
    
		
        /// <summary>
        /// The raw address is an IntPtr that the runtime does not track. Holding it does not keep
        /// the native object alive, and it is meaningful only while that object exists.
        /// </summary>
        IntPtr I_ObjectAddress();
    
		
        /// <summary>
        /// TCoordRect is returned by value, so its managed field layout must match the native
        /// rectangle exactly for the four coordinates to arrive in the right fields.
        /// </summary>
        TCoordRect BoundingRectangle();
    
		
        TCoordRect BoundingRectangleForSelection();
    
		
        TCoordRect BoundingRectangleForPainting();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean IsHidden();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean IsFreePrimitive();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean IsSaveable(TAdvPCBFileFormatVersion argVer);
    
		
        void MoveByXY(Int32 argX, Int32 argY);
    
		
        void MoveToXY(int argX, int argY);
    
		
        void RotateBy(Double argngle);
    
		
        void FlipXY(Int32 argxis, TMirrorOperation argMirrOp);
    
		
        void Mirror(Int32 argxis, TMirrorOperation argMirrOp);
    
		
        void SwapLayerPairs();
    
		
        void GraphicallyInvalidate();
    
		
        void BeginModify();
    
		
        void EndModify();
    
		
        void CancelModify();
    
		
        /// <summary>
        /// The StringBuilder is marshaled as a caller-owned UTF-16 buffer whose size comes from its
        /// Capacity. Set Capacity large enough before the call, because the native side writes into
        /// that buffer and cannot grow it. The text up to the first null is copied back.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    
		
        Int32 RequiredParamterSpace();
    
		
        void SetState_V7Layer(TV7_Layer argL);
    
		
        TV7_Layer GetState_V7Layer();
    
		
        TCoordRect BoundingRectangleChildren();
    
		
        IPCB_Primitive Replicate();
    
		
        /// <summary>
        /// The eight arguments are passed in this order and at these widths: Single is a four-byte
        /// float and UInt32 a four-byte unsigned value. Changing a Single to Double would shift the
        /// stack the native method reads.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] Boolean argEnable, UInt32 argColor, Single argOpacity, Int32 argz, Int32 argHeight, Single argsx, Single argsy, Single argSZ);
    
		
        String GetState_Scope1Expression();
    
		
        String GetState_Scope2Expression();
    
		
        TRuleKind GetState_RuleKind();
    
		
        TNetScope GetState_NetScope();
    
		
        TRuleLayerKind GetState_LayerKind();
    
		
        String GetState_Comment();
    
		
        String GetState_Name();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DRCEnabled();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DefinedByLogicalDocument();
    
		
        /// <summary>
        /// The scope setters take strings [In] as well. Their text is handed to the native rule as
        /// is, with no parsing or validation on this side.
        /// </summary>
        void SetState_Scope1Expression([In] String argValue);
    
		
        void SetState_Scope2Expression([In] String argValue);
    
		
        void SetState_RuleKind(TRuleKind argValue);
    
		
        void SetState_NetScope(TNetScope argValue);
    
		
        void SetState_LayerKind(TRuleLayerKind argValue);
    
		
        void SetState_Comment(String argValue);
    
		
        void SetState_Name(String argValue);
    
		
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		
        /// <summary>
        /// Priority is returned as an unsigned 16-bit value, so it is never negative.
        /// </summary>
        UInt16 Priority();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean ScopeKindIsValid(TScopeKind argScopeKind);
        
		/// <summary>
		/// Each scope test returns a one-byte boolean for the primitive passed in. The binary forms
		/// take two primitives, and the argument order is passed through unchanged.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean Scope1Includes(IPCB_Primitive argP);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean Scope2Includes(IPCB_Primitive argP);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean NetScopeMatches(IPCB_Primitive argP1, IPCB_Primitive argP2);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean CheckBinaryScope(IPCB_Primitive argP1, IPCB_Primitive argP2);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean CheckUnaryScope(IPCB_Primitive argP);
    
		
        int GetState_CollisionExpansion();
    
		
        String GetState_DataSummaryString();
    
		
        String GetState_ShortDescriptorString();
    
		
        String GetState_ScopeDescriptorString();
    
        String GetState_ViolationDescriptorString(IPCB_Violation argV);
    
        /// <summary>
        /// ActualCheck has two overloads, which occupy two separate vtable slots in declaration
        /// order. Managed code picks one by its parameter list, but the native side tells them
        /// apart only by slot, so their relative order must stay fixed.
        /// </summary>
        IPCB_Violation ActualCheck(IPCB_Primitive argP1, IPCB_Primitive argP2);

        /// <summary>
        /// This overload reports through a one-byte boolean and hands the native check a list of
        /// interfaces. How that list is filled is decided by the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ActualCheck(IPCB_Primitive argP1, IPCB_Primitive argP2, rt_basic.IInterfaceList argViolations);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean IsUnary();
    
		
        /// <summary>
        /// This is a second export entry with the same buffer rules as Export_ToParameters: the
        /// caller sizes the StringBuilder's Capacity before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    
		
        String GetWhatsThisHelpString();
    
		
        /// <summary>
        /// The gap values cross the boundary as plain 32-bit integers, so no conversion or range
        /// check happens here.
        /// </summary>
        Int32 GetState_Gap();
    
		
        Int32 GetState_VerticalGap();
    
		
        /// <summary>
        /// The enum travels as its underlying integer, so the managed TComponentCollisionCheckMode
        /// values must match the native ones number for number.
        /// </summary>
        TComponentCollisionCheckMode GetState_CollisionCheckMode();
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ShowDistances();
    
		
        void SetState_Gap(Int32 argValue);
    
		
        void SetState_VerticalGap(Int32 argValue);
    
		
        void SetState_CollisionCheckMode(TComponentCollisionCheckMode argValue);
    
		
        void SetState_ShowDistances([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_DoNotCheckWithout3DBody();
    
		
        void SetState_DoNotCheckWithout3DBody([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
		[return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_CheckComponentBoundary();

	
        /// <summary>
        /// This is the last slot. A new member can only be appended after it, and only if the
        /// native vtable has it at the same position.
        /// </summary>
        void SetState_CheckComponentBoundary([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    
}
}
