/*
 * Declares the COM interface that lets managed code drive a native object combining primitive
 * state and rule behaviour. It covers board, layer, selection and flag state, membership in net,
 * component, polygon, coordinate and dimension, geometry edits, and rule scope and check calls,
 * and it ends with a double minimum and a tracks-only flag. Each member is a slot in an
 * IUnknown-based vtable, so the native side resolves calls by position, not by name. Flags travel
 * through GetState_/SetState_ pairs that marshal bool as one byte. Text goes out through
 * caller-supplied StringBuilder buffers, and checks either return a violation object or fill a
 * caller-supplied list.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    using Basic;
    
    
    /// <summary>
    /// The Guid is the interface ID used when the runtime queries the native object for this
    /// interface. InterfaceIsIUnknown means there is no IDispatch, so calls bind by vtable slot in
    /// declaration order. In .NET interop, inherited interface members do not become slots of this
    /// interface. Every slot the native object exposes must therefore be declared here, in its
    /// native order, and inserting, removing or reordering a member shifts all later slots.
    /// </summary>
    [Guid("9B014327-7688-44FA-BA0A-C04F93DE6155")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_AcuteAngle : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// Interface marshaling wraps the returned native pointer in a runtime-callable wrapper, so
        /// the caller gets an IPCB_Board it can call directly without handling raw pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        
        TObjectId GetState_ObjectID();
        
        TV6_Layer GetState_Layer();
        
        /// <summary>
        /// I1 marshals bool as a single byte. Without it, the default interop bool is a four-byte
        /// value, and the native side would read or write the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        
        /// <summary>
        /// The selection-memory flags are addressed by argIndex. No range is checked on this side,
        /// so any bounds are enforced only by the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        
        /// <summary>
        /// Counterpart of GetState_InSelectionMemory. The same argIndex selects which memory slot
        /// argValue is written to.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The Enabled flag has a _Direct variant and one variant for each of vNet, vPolygon,
        /// vComponent, vCoordinate and vDimension. Each is its own slot with its own getter and
        /// setter, so changing one does not go through the others on this side.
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
        
        /// <summary>
        /// This flag has only a getter here, unlike most flags in this interface, so managed code
        /// cannot set it through this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        
        /// <summary>
        /// The board and layer setters are placed after the long run of flag pairs rather than next
        /// to their getters, and this position must be kept because slot order is binding.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        
        void SetState_Layer(TV6_Layer argLayer);
        
        string GetState_ObjectIDString();
        
        string GetState_Identifier();
        
        string GetState_DescriptorString();
        
        string GetState_DetailString();
        
        string GetState_UniqueId();
        
        string GetState_Handle();
        
        /// <summary>
        /// [In] marks the string as copied to native code only, so changes made on the native side
        /// are not reflected back into argValue.
        /// </summary>
        void SetState_UniqueID([In()] string argValue);
        
        /// <summary>
        /// The index is an unsigned 16-bit value, so it ranges from 0 to 65535; the union index
        /// below is a signed int instead.
        /// </summary>
        ushort GetState_Index();
        
        void SetState_Index(ushort argIndex);
        
        int GetState_UnionIndex();
        
        void SetState_UnionIndex(int argValue);
        
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        
        /// <summary>
        /// The relief, mask-expansion and plane-clearance values are plain ints read from the
        /// native object. They are getters only and have no matching setters in this interface.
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
        
        TViewableObjectID GetState_ViewableObjectID();
        
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        
        /// <summary>
        /// Returns the native object's address as a raw IntPtr with no marshaling or wrapper, so
        /// nothing on the managed side tracks or keeps alive what it points to.
        /// </summary>
        IntPtr I_ObjectAddress();
        
        TCoordRect BoundingRectangle();
        
        TCoordRect BoundingRectangleForSelection();
        
        TCoordRect BoundingRectangleForPainting();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        
        /// <summary>
        /// argVer is passed by value, and the result says whether the object can be saved for that
        /// file format version.
        /// </summary>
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
        /// BeginModify, EndModify and CancelModify are three separate slots. The interface enforces
        /// no pairing between them, so any required order is left to the caller and the native
        /// object.
        /// </summary>
        void BeginModify();
        
        void EndModify();
        
        void CancelModify();
        
        /// <summary>
        /// With LPWStr, the StringBuilder is marshaled as a writable wide-character buffer that the
        /// native side fills. The builder's capacity bounds how much text can be written back, so
        /// the caller must size it before calling.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        
        /// <summary>
        /// Returns an int from the native object. The buffer capacity for Export_ToParameters is
        /// set separately by the caller.
        /// </summary>
        int RequiredParamterSpace();
        
        /// <summary>
        /// The V7 layer accessors sit beside the TV6_Layer pair above and use a different layer
        /// type, TV7_Layer.
        /// </summary>
        void SetState_V7Layer(TV7_Layer argL);
        
        TV7_Layer GetState_V7Layer();
        
        TCoordRect BoundingRectangleChildren();
        
        /// <summary>
        /// Returns a new IPCB_Primitive wrapped as an interface, not this interface type, so
        /// callers cast or query for IPCB_AcuteAngle if they need it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        
        /// <summary>
        /// All eight arguments are passed by value: argEnable as a one-byte bool, argColor as a
        /// uint, and the remaining ones as float or int.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        
        string GetState_Scope1Expression();
        
        string GetState_Scope2Expression();
        
        TRuleKind GetState_RuleKind();
        
        TNetScope GetState_NetScope();
        
        TRuleLayerKind GetState_LayerKind();
        
        string GetState_Comment();
        
        string GetState_Name();

        /// <summary>
        /// From here the slots cover rule state: scope expressions, rule, net and layer kind,
        /// comment, name, and the DRC and logical-document flags, each with a setter further down.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();

        void SetState_Scope1Expression([In()] string argValue);
        
        void SetState_Scope2Expression([In()] string argValue);
        
        void SetState_RuleKind(TRuleKind argValue);
        
        void SetState_NetScope(TNetScope argValue);
        
        void SetState_LayerKind(TRuleLayerKind argValue);
        
        void SetState_Comment(string argValue);
        
        void SetState_Name(string argValue);
        
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        ushort Priority();
        
        /// <summary>
        /// Scope checks: Scope1Includes and Scope2Includes test one primitive against each scope,
        /// NetScopeMatches and CheckBinaryScope take a pair, and CheckUnaryScope takes a single
        /// primitive.
        /// </summary>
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
        /// First ActualCheck overload: returns a violation object for the pair as a wrapped
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        
        /// <summary>
        /// Second ActualCheck overload: fills the caller's argViolations list and returns a
        /// one-byte bool. The two overloads are distinct vtable slots in this order, so swapping
        /// them would route calls to the wrong native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        
        /// <summary>
        /// A second export into a caller-sized wide-character buffer, separate from
        /// Export_ToParameters, with the same capacity rule.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        
        string GetWhatsThisHelpString();
        
        /// <summary>
        /// The minimum is a double here, while the other numeric values in this interface are int
        /// or ushort.
        /// </summary>
        double GetState_Minimum();
        
        void SetState_Minimum(double argValue);
        
        /// <summary>
        /// CheckTracksOnly is the last slot. Any new member must be appended after it so that
        /// earlier slot positions stay unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CheckTracksOnly();
        
        void SetState_CheckTracksOnly([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
