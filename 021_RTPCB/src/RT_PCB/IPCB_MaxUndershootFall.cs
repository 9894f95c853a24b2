/*
 * Declares the COM view of a maximum-undershoot-on-fall PCB design rule as one flat list of native
 * methods. The list covers the object's board, layer and flag accessors, its geometry and editing
 * calls, its rule scope, naming and checking calls, and a pair that gets and sets the rule's
 * Maximum as a double. The interface derives from IPCB_Rule and IPCB_Primitive but still restates
 * their members. .NET does not build a COM vtable from inherited interfaces, so only the members
 * written here, in this order, reach the native object. There is no implementation here: every
 * call is forwarded to the unmanaged object behind the interface pointer.
 */
namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID the runtime passes to QueryInterface when it casts a native
    /// pointer to this type. InterfaceIsIUnknown gives a vtable with the three IUnknown slots first
    /// and no IDispatch, so each later slot is taken from declaration order. Reordering, adding or
    /// removing a member shifts every slot after it, and calls then run the wrong native method.
    /// The two ActualCheck overloads each take their own slot. Bools are marshalled as I1, a single
    /// byte, rather than the default four-byte Win32 BOOL. Export_ToParameters methods pass a
    /// StringBuilder as an LPWStr buffer that the native side writes into, so its capacity must be
    /// set first.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("1C09A148-878E-49F5-98DB-9DE45B37486A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MaxUndershootFall : IPCB_Rule, IPCB_Primitive
    {
        // method: GetState_Board
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        // method: GetState_ObjectID
        // ============================
        TObjectId GetState_ObjectID();
        // method: GetState_Layer
        // ============================
        TV6_Layer GetState_Layer();
        // method: GetState_Selected
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        // method: SetState_Selected
        // ============================
        void SetState_Selected([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        // method: GetState_IsPreRoute
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        // method: SetState_IsPreRoute
        // ============================
        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        // method: GetState_InSelectionMemory
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        // method: SetState_InSelectionMemory
        // ============================
        void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_PadCacheRobotFlag
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        // method: SetState_PadCacheRobotFlag
        // ============================
        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        // method: SetState_Enabled
        // ============================
        void SetState_Enabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_Direct
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        // method: SetState_Enabled_Direct
        // ============================
        void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_vNet
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        // method: SetState_Enabled_vNet
        // ============================
        void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_vPolygon
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        // method: SetState_Enabled_vPolygon
        // ============================
        void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_vComponent
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        // method: SetState_Enabled_vComponent
        // ============================
        void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_vCoordinate
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        // method: SetState_Enabled_vCoordinate
        // ============================
        void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Enabled_vDimension
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        // method: SetState_Enabled_vDimension
        // ============================
        void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Used
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        // method: SetState_Used
        // ============================
        void SetState_Used([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_DRCError
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        // method: SetState_DRCError
        // ============================
        void SetState_DRCError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_MiscFlag1
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        // method: SetState_MiscFlag1
        // ============================
        void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_MiscFlag2
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        // method: SetState_MiscFlag2
        // ============================
        void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_MiscFlag3
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        // method: SetState_MiscFlag3
        // ============================
        void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_EnableDraw
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        // method: SetState_EnableDraw
        // ============================
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_Moveable
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        // method: SetState_Moveable
        // ============================
        void SetState_Moveable([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_UserRouted
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        // method: SetState_UserRouted
        // ============================
        void SetState_UserRouted([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_TearDrop
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        // method: SetState_TearDrop
        // ============================
        void SetState_TearDrop([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsTenting
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        // method: SetState_IsTenting
        // ============================
        void SetState_IsTenting([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsTenting_Top
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        // method: SetState_IsTenting_Top
        // ============================
        void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsTenting_Bottom
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        // method: SetState_IsTenting_Bottom
        // ============================
        void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsTestPoint_Top
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        // method: SetState_IsTestPoint_Top
        // ============================
        void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsTestPoint_Bottom
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        // method: SetState_IsTestPoint_Bottom
        // ============================
        void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsAssyTestPoint_Top
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        // method: SetState_IsAssyTestPoint_Top
        // ============================
        void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsAssyTestPoint_Bottom
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        // method: SetState_IsAssyTestPoint_Bottom
        // ============================
        void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsKeepout
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        // method: SetState_IsKeepout
        // ============================
        void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_AllowGlobalEdit
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        // method: SetState_AllowGlobalEdit
        // ============================
        void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_PolygonOutline
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        // method: SetState_PolygonOutline
        // ============================
        void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InBoard
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        // method: SetState_InBoard
        // ============================
        void SetState_InBoard([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InPolygon
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        // method: SetState_InPolygon
        // ============================
        void SetState_InPolygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InComponent
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        // method: SetState_InComponent
        // ============================
        void SetState_InComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InNet
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        // method: SetState_InNet
        // ============================
        void SetState_InNet([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InCoordinate
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        // method: SetState_InCoordinate
        // ============================
        void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_InDimension
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        // method: SetState_InDimension
        // ============================
        void SetState_InDimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_DrawAsPreview
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        // method: SetState_DrawAsPreview
        // ============================
        void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: GetState_IsElectricalPrim
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        // method: SetState_Board
        // ============================
        void SetState_Board([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);
        // method: SetState_Layer
        // ============================
        void SetState_Layer(TV6_Layer argLayer);
        // method: GetState_ObjectIDString
        // ============================
        string GetState_ObjectIDString();
        // method: GetState_Identifier
        // ============================
        string GetState_Identifier();
        // method: GetState_DescriptorString
        // ============================
        string GetState_DescriptorString();
        // method: GetState_DetailString
        // ============================
        string GetState_DetailString();
        // method: GetState_UniqueId
        // ============================
        string GetState_UniqueId();
        // method: GetState_Handle
        // ============================
        string GetState_Handle();
        // method: SetState_UniqueID
        // ============================
        void SetState_UniqueID([System.Runtime.InteropServices.InAttribute()] string argValue);
        // method: GetState_Index
        // ============================
        ushort GetState_Index();
        // method: SetState_Index
        // ============================
        void SetState_Index(ushort argIndex);
        // method: GetState_UnionIndex
        // ============================
        int GetState_UnionIndex();
        // method: SetState_UnionIndex
        // ============================
        void SetState_UnionIndex(int argValue);
        // method: GetState_PowerPlaneConnectStyle
        // ============================
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        // method: GetState_ReliefConductorWidth
        // ============================
        int GetState_ReliefConductorWidth();
        // method: GetState_ReliefEntries
        // ============================
        int GetState_ReliefEntries();
        // method: GetState_ReliefAirGap
        // ============================
        int GetState_ReliefAirGap();
        // method: GetState_PasteMaskExpansion
        // ============================
        int GetState_PasteMaskExpansion();
        // method: GetState_SolderMaskExpansion
        // ============================
        int GetState_SolderMaskExpansion();
        // method: GetState_PowerPlaneClearance
        // ============================
        int GetState_PowerPlaneClearance();
        // method: GetState_PowerPlaneReliefExpansion
        // ============================
        int GetState_PowerPlaneReliefExpansion();
        // method: GetState_Net
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        // method: GetState_Component
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        // method: GetState_Polygon
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        // method: GetState_Coordinate
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        // method: GetState_Dimension
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();
        // method: GetState_ViewableObjectID
        // ============================
        TViewableObjectID GetState_ViewableObjectID();
        // method: SetState_Net
        // ============================
        void SetState_Net([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);
        // method: SetState_Component
        // ============================
        void SetState_Component([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);
        // method: SetState_Polygon
        // ============================
        void SetState_Polygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);
        // method: SetState_Coordinate
        // ============================
        void SetState_Coordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);
        // method: SetState_Dimension
        // ============================
        void SetState_Dimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);
        // method: I_ObjectAddress
        // ============================
        System.IntPtr I_ObjectAddress();
        // method: BoundingRectangle
        // ============================
        Basic.TCoordRect BoundingRectangle();
        // method: BoundingRectangleForSelection
        // ============================
        Basic.TCoordRect BoundingRectangleForSelection();
        // method: BoundingRectangleForPainting
        // ============================
        Basic.TCoordRect BoundingRectangleForPainting();
        // method: IsHidden
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();
        // method: IsFreePrimitive
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();
        // method: IsSaveable
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        // method: MoveByXY
        // ============================
        void MoveByXY(int argX, int argY);
        // method: MoveToXY
        // ============================
        void MoveToXY(int argX, int argY);
        // method: RotateBy
        // ============================
        void RotateBy(double argngle);
        // method: FlipXY
        // ============================
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        // method: Mirror
        // ============================
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        // method: SwapLayerPairs
        // ============================
        void SwapLayerPairs();
        // method: GraphicallyInvalidate
        // ============================
        void GraphicallyInvalidate();
        // method: BeginModify
        // ============================
        void BeginModify();
        // method: EndModify
        // ============================
        void EndModify();
        // method: CancelModify
        // ============================
        void CancelModify();
        // method: Export_ToParameters
        // ============================
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        // method: RequiredParamterSpace
        // ============================
        int RequiredParamterSpace();
        // method: SetState_V7Layer
        // ============================
        void SetState_V7Layer(Basic.TV7_Layer argL);
        // method: GetState_V7Layer
        // ============================
        Basic.TV7_Layer GetState_V7Layer();
        // method: BoundingRectangleChildren
        // ============================
        Basic.TCoordRect BoundingRectangleChildren();
        // method: Replicate
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        // method: SetState_Preview
        // ============================
        void SetState_Preview([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        // method: GetState_Scope1Expression
        // ============================
        string GetState_Scope1Expression();
        // method: GetState_Scope2Expression
        // ============================
        string GetState_Scope2Expression();
        // method: GetState_RuleKind
        // ============================
        TRuleKind GetState_RuleKind();
        // method: GetState_NetScope
        // ============================
        TNetScope GetState_NetScope();
        // method: GetState_LayerKind
        // ============================
        TRuleLayerKind GetState_LayerKind();
        // method: GetState_Comment
        // ============================
        string GetState_Comment();
        // method: GetState_Name
        // ============================
        string GetState_Name();
        // method: GetState_DRCEnabled
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        // method: GetState_DefinedByLogicalDocument
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();
        // method: SetState_Scope1Expression
        // ============================
        void SetState_Scope1Expression([System.Runtime.InteropServices.InAttribute()] string argValue);
        // method: SetState_Scope2Expression
        // ============================
        void SetState_Scope2Expression([System.Runtime.InteropServices.InAttribute()] string argValue);
        // method: SetState_RuleKind
        // ============================
        void SetState_RuleKind(TRuleKind argValue);
        // method: SetState_NetScope
        // ============================
        void SetState_NetScope(TNetScope argValue);
        // method: SetState_LayerKind
        // ============================
        void SetState_LayerKind(TRuleLayerKind argValue);
        // method: SetState_Comment
        // ============================
        void SetState_Comment(string argValue);
        // method: SetState_Name
        // ============================
        void SetState_Name(string argValue);
        // method: SetState_DRCEnabled
        // ============================
        void SetState_DRCEnabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: SetState_DefinedByLogicalDocument
        // ============================
        void SetState_DefinedByLogicalDocument([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        // method: Priority
        // ============================
        ushort Priority();
        // method: ScopeKindIsValid
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        // method: Scope1Includes
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        // method: Scope2Includes
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        // method: NetScopeMatches
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        // method: CheckBinaryScope
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        // method: CheckUnaryScope
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        // method: GetState_CollisionExpansion
        // ============================
        int GetState_CollisionExpansion();
        // method: GetState_DataSummaryString
        // ============================
        string GetState_DataSummaryString();
        // method: GetState_ShortDescriptorString
        // ============================
        string GetState_ShortDescriptorString();
        // method: GetState_ScopeDescriptorString
        // ============================
        string GetState_ScopeDescriptorString();
        // method: GetState_ViolationDescriptorString
        // ============================
        string GetState_ViolationDescriptorString([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Violation argV);
        // method: ActualCheck
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        // method: ActualCheck
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        // method: IsUnary
        // ============================
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();
        // method: Export_ToParameters_IPCB_Rule
        // ============================
        void Export_ToParameters_IPCB_Rule([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        // method: GetWhatsThisHelpString
        // ============================
        string GetWhatsThisHelpString();
        // method: GetState_Maximum
        // ============================
        double GetState_Maximum();
        // method: SetState_Maximum
        // ============================
        void SetState_Maximum(double argValue);
    }
}
