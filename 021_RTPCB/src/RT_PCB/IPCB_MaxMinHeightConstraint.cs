/*
 * Declares a COM interface through which managed code reads and sets a height rule's maximum,
 * minimum and preferred height values on a native object, alongside every rule and primitive
 * member that the object also exposes. The interface is IUnknown-based, so the runtime calls each
 * method through a vtable slot chosen by declaration position, not by name. The primitive members
 * come first, then the rule members, and the six height accessors come last. Reordering, inserting
 * or removing any declaration would shift every later slot and send calls to the wrong native
 * method.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>  Methods:
    ///    function GetState_MaxHeight        : TPhysicalDimension;
    ///    function GetState_MinHeight        : TPhysicalDimension;
    ///    function GetState_PreferedHeight   : TPhysicalDimension;
    ///    procedure SetState_MaxHeight       (argValue : TPhysicalDimension);
    ///    procedure SetState_MinHeight       (argValue : TPhysicalDimension);
    ///    procedure SetState_PreferedHeight  (argValue : TPhysicalDimension); </summary>
    [ComVisible(true)]
    [Guid("C548CB5D-C67D-4053-865F-550AED1836B5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MaxMinHeightConstraint : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// The primitive-level members start here. A COM interop interface does not inherit vtable
        /// slots from its base interfaces, so the `new` redeclarations put the inherited members
        /// into this interface's own table at the positions the native object expects. The base
        /// interfaces still let a reference to this interface be passed wherever those base types
        /// are required.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Board GetState_Board();
        new TObjectId GetState_ObjectID();
        new TV6_Layer GetState_Layer();
        /// <summary>
        /// Without this attribute, interop would marshal a Boolean in a COM interface with the
        /// default multi-byte Boolean layout. I1 passes it as a single byte, and every Boolean
        /// return and parameter in this interface uses the same marking.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Selected();
        new void SetState_Selected([MarshalAs(UnmanagedType.I1)] Boolean argb);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsPreRoute();
        new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] Boolean argb);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InSelectionMemory(Int32 argIndex);
        new void SetState_InSelectionMemory(Int32 argIndex, [MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_PadCacheRobotFlag();
        new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled();
        new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_Direct();
        new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_vNet();
        new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_vPolygon();
        new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_vComponent();
        new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_vCoordinate();
        new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Enabled_vDimension();
        new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Used();
        new void SetState_Used([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_DRCError();
        new void SetState_DRCError([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_MiscFlag1();
        new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_MiscFlag2();
        new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_MiscFlag3();
        new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_EnableDraw();
        new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_Moveable();
        new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_UserRouted();
        new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_TearDrop();
        new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsTenting();
        new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsTenting_Top();
        new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsTenting_Bottom();
        new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsTestPoint_Top();
        new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsTestPoint_Bottom();
        new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsAssyTestPoint_Top();
        new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsAssyTestPoint_Bottom();
        new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsKeepout();
        new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_AllowGlobalEdit();
        new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_PolygonOutline();
        new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InBoard();
        new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InPolygon();
        new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InComponent();
        new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InNet();
        new void SetState_InNet([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InCoordinate();
        new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_InDimension();
        new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_DrawAsPreview();
        new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_IsElectricalPrim();
        /// <summary>
        /// The getters and setters in this stretch are not paired one after another as in the block
        /// above. That grouping is part of the slot layout, so a new accessor cannot be moved next
        /// to its partner.
        /// </summary>
        new void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        new void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// String returns with no MarshalAs use the default COM string marshalling. The runtime
        /// converts the native string into a managed String and releases the native copy.
        /// </summary>
        new String GetState_ObjectIDString();
        new String GetState_Identifier();
        new String GetState_DescriptorString();
        new String GetState_DetailString();
        new String GetState_UniqueId();
        new String GetState_Handle();
        /// <summary>
        /// The [In()] marking makes the string input-only. Any change the native side makes to the
        /// buffer is not copied back.
        /// </summary>
        new void SetState_UniqueID([In()] String argValue);
        new UInt16 GetState_Index();
        new void SetState_Index(UInt16 argIndex);
        new Int32 GetState_UnionIndex();
        new void SetState_UnionIndex(Int32 argValue);
        new TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        new Int32 GetState_ReliefConductorWidth();
        new Int32 GetState_ReliefEntries();
        new Int32 GetState_ReliefAirGap();
        new Int32 GetState_PasteMaskExpansion();
        new Int32 GetState_SolderMaskExpansion();
        new Int32 GetState_PowerPlaneClearance();
        new Int32 GetState_PowerPlaneReliefExpansion();
        /// <summary>
        /// Interface returns come back as runtime-callable wrappers around the native objects.
        /// Callers work with these wrappers, not with raw pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Polygon GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Coordinate GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Dimension GetState_Dimension();
        new TViewableObjectID GetState_ViewableObjectID();
        new void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        new void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        /// <summary>
        /// This is a raw IntPtr, so the runtime neither converts it nor manages the lifetime of
        /// whatever it points to.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// TCoordRect is returned by value as a structure. Its managed field layout must match the
        /// native one for the three bounding-rectangle calls to read correctly.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsSaveable(TAdvPCBFileFormatVersion argVer);
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void RotateBy(Double argngle);
        void FlipXY(Int32 argxis, TMirrorOperation argMirrOp);
        void Mirror(Int32 argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshalled as LPWStr is handed to native code as a wide-character buffer
        /// the size of the builder's capacity. Its contents are copied back after the call, so the
        /// capacity must be set large enough before calling.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        Int32 RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// The declared return type is IPCB_Primitive, not this interface. To reach the rule or
        /// height members on the copy, the caller must cast it, which performs a COM interface
        /// query.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// The eight values are passed by value in the order shown. Single is a 32-bit float, so a
        /// caller holding doubles has to narrow them.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] Boolean argEnable, UInt32 argColor, Single argOpacity,
            Int32 argz, Int32 argHeight, Single argsx, Single argsy, Single argSZ);
        /// <summary>
        /// The rule-level members follow all the primitive slots. They are redeclared with `new`
        /// for the same reason as the primitive block, so their order must match the rule part of
        /// the native vtable.
        /// </summary>
        new String GetState_Scope1Expression();
        new String GetState_Scope2Expression();
        /// <summary>
        /// Enum-typed members such as TRuleKind and TNetScope cross the boundary as their
        /// underlying integer values. The managed enum values must therefore line up with the
        /// native ones.
        /// </summary>
        new TRuleKind GetState_RuleKind();
        new TNetScope GetState_NetScope();
        new TRuleLayerKind GetState_LayerKind();
        new String GetState_Comment();
        new String GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_DRCEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean GetState_DefinedByLogicalDocument();
        new void SetState_Scope1Expression([In()] String argValue);
        new void SetState_Scope2Expression([In()] String argValue);
        new void SetState_RuleKind(TRuleKind argValue);
        new void SetState_NetScope(TNetScope argValue);
        new void SetState_LayerKind(TRuleLayerKind argValue);
        new void SetState_Comment(String argValue);
        new void SetState_Name(String argValue);
        new void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        new void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        new UInt16 Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean ScopeKindIsValid(TScopeKind argScopeKind);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// CheckBinaryScope takes two primitives and CheckUnaryScope takes one. IsUnary, further
        /// down, is the member that reports which kind of check applies to the rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        new Int32 GetState_CollisionExpansion();
        new String GetState_DataSummaryString();
        new String GetState_ShortDescriptorString();
        new String GetState_ScopeDescriptorString();
        new String GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
        /// <summary>
        /// There are two ActualCheck overloads. C# tells them apart by parameter count, but COM
        /// sees them only as two consecutive slots. This first one returns a single violation
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// This overload adds the found violations to the supplied list instead of returning one.
        /// It returns a byte-marshalled Boolean, and the list must already exist before the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
            [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        new Boolean IsUnary();
        /// <summary>
        /// This method has the same signature as Export_ToParameters above. An interface cannot
        /// declare two members with the same signature, so it needs its own name; only its position
        /// decides which native method is called. The same StringBuilder capacity rule applies.
        /// </summary>
        new void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        new String GetWhatsThisHelpString();
        /// <summary>
        /// The height values are plain Int32 numbers here, even though the summary types them
        /// differently. Nothing on the managed side relates the three values to one another.
        /// </summary>
        Int32 GetState_MaxHeight();
        Int32 GetState_MinHeight();
        Int32 GetState_PreferedHeight();
        /// <summary>
        /// The setters pass the value straight through. This interface enforces no ordering between
        /// minimum, preferred and maximum, so a caller setting all three should not assume that
        /// setting them in any particular order checks them against each other.
        /// </summary>
        void SetState_MaxHeight(Int32 argValue);
        void SetState_MinHeight(Int32 argValue);
        void SetState_PreferedHeight(Int32 argValue);
    }
}
