/*
 * Declares managed views of two native COM interfaces so C# code can call a PCB host's rule
 * objects through their vtables. The first covers a rising-edge flight-time rule: the full
 * primitive and rule surface, plus a maximum flight time. The second covers a manager that sets
 * and recalculates rule priorities. Neither interface is implemented here; calls go to whatever
 * native object is cast to these types. Because both are IUnknown-based, the order of members is
 * the binary contract, and the marshaling attributes fix how each bool, string and interface
 * pointer crosses the boundary.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using rt_basic;


namespace RT_PCB 
{
/// <summary>
/// The Guid is the interface ID that a cast from a native object queries for, so changing it makes
/// that cast fail. InterfaceIsIUnknown means the members start right after the three IUnknown
/// slots, and the runtime builds the vtable only from members declared in this interface, in
/// declaration order. Every native slot up to the last one used must therefore be declared here in
/// the same order; inserting, removing or reordering any line shifts every later slot and calls the
/// wrong native method.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("E9EE92F6-213F-41B9-B34C-736D4A48667C")]
public interface IPCB_RuleFlightTime_RisingEdge : IPCB_Rule, IPCB_Primitive
{
    /// <summary>
    /// Interface returns come back as COM pointers wrapped by the runtime in callable wrappers, and
    /// a null native pointer arrives as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();
    TObjectId GetState_ObjectID();
    TV6_Layer GetState_Layer();
    /// <summary>
    /// I1 marshals the bool as a single byte; without it COM interop would use a two-byte
    /// VARIANT_BOOL and misread the native result. Every bool parameter and return in both
    /// interfaces carries this attribute for the same reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();
    /// <summary>
    /// A setter and its getter are separate vtable slots, so each Get/Set pair must stay in the
    /// order shown even though they look interchangeable.
    /// </summary>
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();
    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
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
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    void SetState_Layer(TV6_Layer argLayer);
    /// <summary>
    /// Strings without a MarshalAs attribute use the interface default, BSTR, so they behave like
    /// the explicitly tagged BStr members further down; the runtime copies the returned BSTR into a
    /// managed string and frees the native one.
    /// </summary>
    string GetState_ObjectIDString();
    string GetState_Identifier();
    string GetState_DescriptorString();
    string GetState_DetailString();
    string GetState_UniqueId();
    string GetState_Handle();
    /// <summary>
    /// In limits marshaling to caller-to-callee, so the native side receives a temporary BSTR copy
    /// that the runtime frees after the call, and nothing is copied back.
    /// </summary>
    void SetState_UniqueID([In] string argValue);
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
    /// Returns a raw native address as an IntPtr; the runtime neither tracks nor keeps alive what
    /// it points to.
    /// </summary>
    IntPtr I_ObjectAddress();
    TCoordRect BoundingRectangle();
    TCoordRect BoundingRectangleForSelection();
    TCoordRect BoundingRectangleForPainting();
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
    /// A StringBuilder marshaled as LPWStr is passed as a wide-character buffer sized by its
    /// Capacity, and the native side writes into it in place. The caller must set Capacity large
    /// enough for the whole text before the call.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    int RequiredParamterSpace();
    void SetState_V7Layer(TV7_Layer argL);
    TV7_Layer GetState_V7Layer();
    TCoordRect BoundingRectangleChildren();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();
    /// <summary>
    /// Each argument maps to one native parameter by position, so swapping two parameters of the
    /// same type still compiles but hands the values to the wrong native arguments.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
    string GetState_Scope1Expression();
    string GetState_Scope2Expression();
    TRuleKind GetState_RuleKind();
    TNetScope GetState_NetScope();
    TRuleLayerKind GetState_LayerKind();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Comment();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCEnabled();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DefinedByLogicalDocument();
    /// <summary>
    /// Scope expressions travel as In BSTRs that the runtime allocates for the call and frees
    /// afterwards, so the native side must copy the text if it keeps it.
    /// </summary>
    void SetState_Scope1Expression([MarshalAs(UnmanagedType.BStr), In] string argValue);
    void SetState_Scope2Expression([In, MarshalAs(UnmanagedType.BStr)] String argValue);
    void SetState_RuleKind(TRuleKind argValue);
    void SetState_NetScope(TNetScope argValue);
    void SetState_LayerKind(TRuleLayerKind argValue);
    void SetState_Comment([MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
    /// <summary>
    /// Returns the same unsigned 16-bit type that IPCB_RuleManager.SetRulePriority takes, so
    /// priorities range from 0 to 65535 with no sign.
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
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
    /// <summary>
    /// ActualCheck is overloaded, and each overload is its own vtable slot in the order written.
    /// This one returns a single violation object, while the next fills a supplied list and reports
    /// a bool. Swapping the two declarations would send each call to the other native method.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsUnary();
    /// <summary>
    /// Uses the same caller-sized wide-character buffer as Export_ToParameters, so Capacity must
    /// also be set before this call.
    /// </summary>
    void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    string GetWhatsThisHelpString();
    /// <summary>
    /// The maximum flight time crosses as a plain double with no unit conversion in this layer, so
    /// values pass unchanged to and from the native rule.
    /// </summary>
    double GetState_MaximumFlightTime();
    void SetState_MaximumFlightTime(double argValue);
}
 
/// <summary>
/// Has its own IID and vtable. Only these three methods are declared, in this order, so they occupy
/// the three slots right after IUnknown's.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0085EE32-BAE5-42AF-904B-D979AE6EDBE0")]
public interface IPCB_RuleManager
{
    /// <summary>
    /// The rule goes in as an In interface pointer and the priority as an unsigned 16-bit value,
    /// the type that Priority() returns on a rule.
    /// </summary>
    void SetRulePriority([In, MarshalAs(UnmanagedType.Interface)] IPCB_Rule argRule, [In] ushort argPriority);
    void UpdateRulePriorities();
    /// <summary>
    /// The argument has the same type that GetState_RuleKind returns on a rule, so a value read
    /// from a rule can be passed straight through.
    /// </summary>
    void UpdateRulePrioritiesByRuleKind([In] TRuleKind argRuleKind);
}
}
