/*
 * Declares a managed COM interface through which .NET code calls a native power-plane clearance
 * rule object in the host PCB engine via its IUnknown vtable. Its members cover generic primitive
 * state (board, layer, flags, links to net, component, polygon, coordinate and dimension, geometry
 * and editing), then rule state (scope expressions, kind, name, priority, scope tests and checks),
 * and end with the clearance value itself. Every call is dispatched by vtable slot in declaration
 * order, so the member order and the GUID must match the native interface exactly. Booleans cross
 * as single bytes, interface values as COM pointers, and strings use default interop marshaling.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the identity used when a native object is queried for this interface, so
    /// changing it makes casts to this type fail. InterfaceIsIUnknown means calls are bound by slot
    /// position rather than by name through IDispatch.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("AF8A6745-F891-4783-BAE7-274F4870029E")]

    public interface IPCB_PowerPlaneClearanceRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// The returned board comes back as a COM interface pointer wrapped in a runtime callable
        /// wrapper, not as a copied object. Members that also belong to IPCB_Rule and
        /// IPCB_Primitive are declared again here because the CLR builds this interface's vtable
        /// only from members declared on the interface itself.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Enum-typed results such as TObjectId are returned as plain values with no MarshalAs
        /// attribute, so the managed enum's underlying size must match the native one.
        /// </summary>
        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();
        /// <summary>
        /// Every bool here is marshaled as I1, a one-byte value. Without the attribute the CLR
        /// would assume a four-byte Win32 BOOL, and the upper bytes of the return register could
        /// turn false into true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// Both the getter and setter take a slot index, and neither method checks it on the
        /// managed side. What the native object accepts as a range is not visible here.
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
        /// Unlike the flags above, the board and layer setters sit after the read-only
        /// IsElectricalPrim. Slot order follows the native interface, so setters are not always
        /// placed next to their getters.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// These string results carry no MarshalAs attribute, so they use the default COM string
        /// marshaling for interface methods.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();
        /// <summary>
        /// [In] marks the identifier as copied one way to the native side; changes made there are
        /// not copied back to the managed string.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        ushort GetState_Index();
        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// The plane connect style and the relief, mask-expansion and clearance values below are
        /// read-only through this interface. No setters for them are declared.
        /// </summary>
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
        /// Returns the native object's address as a raw IntPtr. The runtime does no reference
        /// counting on it, so it gives no ownership of the object.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// TCoordRect is a struct returned by value, so the caller receives a copy of the
        /// rectangle.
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

        /// <summary>
        /// The position arguments are plain ints in board coordinate units, as the trailing
        /// comments mark.
        /// </summary>
        void MoveByXY(
         int argX, // Coordinate
         int argY); // Coordinate

        void MoveToXY(
         int argX, // Coordinate
         int argY); // Coordinate

        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror have identical parameter lists but are separate slots. Calling one in
        /// place of the other is still type-correct.
        /// </summary>
        void FlipXY(
         int argxis, // Coordinate
         TMirrorOperation argMirrOp);

        void Mirror(
         int argxis, // Coordinate
         TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is passed as a pointer to wide characters, so the native side writes
        /// into the buffer's existing capacity. The buffer has to be large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();


        /// <summary>
        /// A second layer accessor using Basic.TV7_Layer sits beside the TV6_Layer pair near the
        /// top. Each pair is its own slot and takes its own layer type.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy is typed as the base primitive interface. Reaching the rule members on it needs
        /// a cast, which performs a QueryInterface on the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();


        /// <summary>
        /// All eight preview arguments are passed by value in the order shown. The z and height
        /// values are coordinates, while the three trailing floats are separate from them.
        /// </summary>
        void SetState_Preview(
         [MarshalAs(UnmanagedType.I1)] bool argEnable,
         uint argColor,
         float argOpacity,
         int argz, // Coordinate
         int argHeight, // Coordinate
         float argsx,
         float argsy,
         float argSZ);

        /// <summary>
        /// The rule-specific part of the vtable starts here. Scope expressions, kind, net scope and
        /// layer kind each have a getter and a matching setter further down.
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
        /// Unlike the two scope setters above, the comment and name setters carry no [In]
        /// attribute, although both use the same default string marshaling.
        /// </summary>
        void SetState_Comment(String argValue);

        void SetState_Name(string argValue);

        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Priority is returned as an unsigned 16-bit value, so it can never be negative.
        /// </summary>
        ushort Priority();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(
            TScopeKind argScopeKind
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP2
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP2
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP
        );

        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();

        string GetState_ShortDescriptorString();

        string GetState_ScopeDescriptorString();

        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)]
            IPCB_Violation argV
            );

        /// <summary>
        /// This overload returns a single violation interface for a pair of primitives. The
        /// overload below instead adds results to a list and returns a bool, and each overload has
        /// its own slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)]
            IPCB_Primitive argP2);

        /// <summary>
        /// The caller supplies the rt_basic.IInterfaceList as a COM interface pointer, and the
        /// native check can append to it. The bool result is reported separately from that list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck(
            [MarshalAs(UnmanagedType.Interface)]
                IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)]
                IPCB_Primitive argP2,
            [MarshalAs(UnmanagedType.Interface)]
            rt_basic.IInterfaceList argViolations
            );

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// A differently named export keeps the rule-level parameter export in its own slot, next
        /// to the primitive-level Export_ToParameters declared earlier. It uses the same
        /// wide-character buffer rules.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        string GetWhatsThisHelpString();

        /// <summary>
        /// The clearance getter and setter are the last two slots. Any new member added to match
        /// the native interface must follow the native order, or every slot after the change would
        /// shift.
        /// </summary>
        int GetState_Clearance();

        void SetState_Clearance(int argValue);
    }
}
