/*
 * Declares a COM interface through which managed code calls a native PCB rule object by vtable
 * slot: state getters and setters, geometry and editing operations, rule scope and checking
 * methods, and a double-valued minimum at the end. The interface is IUnknown-based, so a caller
 * gets it by casting a COM object. That cast sends QueryInterface with the Guid below, and each
 * later call goes to the native slot at the same position as the member here. Marshaling
 * attributes fix the native shape of each argument: one-byte booleans, BSTR strings, interface
 * pointers and a caller-sized UTF-16 buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
  using Basic;
  using rt_basic;

  /// <summary>
  /// The Guid is the IID sent to QueryInterface when a runtime-callable wrapper is cast to this
  /// interface. If the native object does not answer to it, the cast throws InvalidCastException.
  /// InterfaceIsIUnknown exposes only early-bound vtable calls, with no IDispatch.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("A5934168-E560-4C05-A2AE-16720085801D")]
  public interface IPCB_RuleMinSignalTopValue : IPCB_Rule, IPCB_Primitive
  {
    /// <summary>
    /// Member order here is the vtable layout. .NET does not place an inherited interface's members
    /// into a derived COM interface's vtable, so each slot the native object provides is declared
    /// here in sequence. Inserting, removing or reordering any member moves every later call onto a
    /// different native method.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();

    /// <summary>
    /// UnmanagedType.I1 makes each bool a single byte instead of the default four-byte Win32 BOOL.
    /// Reading four bytes for a one-byte native result would pick up unrelated high bytes and could
    /// turn false into true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    void SetState_Selected([MarshalAs(UnmanagedType.I1), In] bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1), In] bool argb);

    /// <summary>
    /// [In] on a value-type parameter such as argIndex matches the default for by-value arguments
    /// and does not change how the int is passed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory([In] int argIndex);

    void SetState_InSelectionMemory([In] int argIndex, [MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag();

    void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();

    void SetState_Enabled([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_Direct();

    void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vNet();

    void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon();

    void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vComponent();

    void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate();

    void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vDimension();

    void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Used();

    void SetState_Used([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCError();

    void SetState_DRCError([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag1();

    void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag2();

    void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag3();

    void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw();

    void SetState_EnableDraw([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Moveable();

    void SetState_Moveable([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_UserRouted();

    void SetState_UserRouted([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_TearDrop();

    void SetState_TearDrop([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting();

    void SetState_IsTenting([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Top();

    void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom();

    void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top();

    void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom();

    void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top();

    void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom();

    void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsKeepout();

    void SetState_IsKeepout([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit();

    void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PolygonOutline();

    void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InBoard();

    void SetState_InBoard([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InPolygon();

    void SetState_InPolygon([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InComponent();

    void SetState_InComponent([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InNet();

    void SetState_InNet([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InCoordinate();

    void SetState_InCoordinate([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InDimension();

    void SetState_InDimension([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DrawAsPreview();

    void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1), In] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();

    /// <summary>
    /// The managed board reference is passed as a COM interface pointer. If it is a
    /// runtime-callable wrapper, the native object behind it is what the callee receives.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface), In] IPCB_Board argBoard);

    void SetState_Layer(TV6_Layer argLayer);

    /// <summary>
    /// A BSTR return is allocated on the native side. The marshaler copies it into a managed string
    /// and frees the BSTR, so callers release nothing.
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
    /// For a BSTR input, the marshaler allocates a BSTR copy of the managed string for the call and
    /// frees it when the call returns.
    /// </summary>
    void SetState_UniqueID([MarshalAs(UnmanagedType.BStr), In] string argValue);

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

    void SetState_Net([MarshalAs(UnmanagedType.Interface), In] IPCB_Net argValue);

    void SetState_Component([MarshalAs(UnmanagedType.Interface), In] IPCB_Component argValue);

    void SetState_Polygon([MarshalAs(UnmanagedType.Interface), In] IPCB_Polygon argValue);

    void SetState_Coordinate([MarshalAs(UnmanagedType.Interface), In] IPCB_Coordinate argValue);

    void SetState_Dimension([MarshalAs(UnmanagedType.Interface), In] IPCB_Dimension argValue);

    /// <summary>
    /// The returned IntPtr is a plain address. Unlike the interface-typed returns, the marshaler
    /// adds no reference count or wrapper to it, so it means something only while its source object
    /// is alive.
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
    /// The format-version enum, like the other enum parameters, crosses as its underlying integer
    /// type. Its numeric values therefore have to match the native numbering, not just its member
    /// names.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable(TAdvPCBFileFormatVersion argVer);

    void MoveByXY([In] int argX, [In] int argY);

    void MoveToXY([In] int argX, [In] int argY);

    void RotateBy([In] double argngle);

    void FlipXY([In] int argxis, TMirrorOperation argMirrOp);

    void Mirror([In] int argxis, TMirrorOperation argMirrOp);

    void SwapLayerPairs();

    void GraphicallyInvalidate();

    void BeginModify();

    void EndModify();

    void CancelModify();

    /// <summary>
    /// The StringBuilder is marshaled as a UTF-16 buffer the native method writes into, then copied
    /// back. The marshaler sizes that buffer from the builder's capacity, so the capacity must be
    /// large enough before the call or the output is cut off or overruns.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr), In, Out] StringBuilder argParams);

    /// <summary>
    /// The name stays as spelled. Binding goes by slot position, not by name, so renaming a member
    /// here changes nothing at run time, while moving it does.
    /// </summary>
    int RequiredParamterSpace();

    void SetState_V7Layer(TV7_Layer argL);

    TV7_Layer GetState_V7Layer();

    TCoordRect BoundingRectangleChildren();

    /// <summary>
    /// The returned interface pointer comes back wrapped in a runtime-callable wrapper. If that
    /// native object already has a wrapper in this process, the existing one is reused.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// The eight arguments pass by value in this order: a one-byte bool, a four-byte uint, floats
    /// and ints. Changing any parameter's type changes the argument layout the native method reads.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1), In] bool argEnable, uint argColor, float argOpacity, [In] int argz, [In] int argHeight, [In] float argsx, [In] float argsy, [In] float argSZ);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Scope1Expression();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Scope2Expression();

    /// <summary>
    /// TRuleKind, TNetScope and TRuleLayerKind pass as integers. Their getter and setter slots are
    /// separate entries, so the pairs below must stay in the same positions as the getters above.
    /// </summary>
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

    void SetState_Scope1Expression([MarshalAs(UnmanagedType.BStr), In] string argValue);

    void SetState_Scope2Expression([MarshalAs(UnmanagedType.BStr), In] string argValue);

    void SetState_RuleKind(TRuleKind argValue);

    void SetState_NetScope(TNetScope argValue);

    void SetState_LayerKind(TRuleLayerKind argValue);

    void SetState_Comment([MarshalAs(UnmanagedType.BStr), In] string argValue);

    void SetState_Name([MarshalAs(UnmanagedType.BStr), In] string argValue);

    void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1), In] bool argValue);

    void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1), In] bool argValue);

    ushort Priority();

    [return: MarshalAs(UnmanagedType.I1)]
    bool ScopeKindIsValid(TScopeKind argScopeKind);

    /// <summary>
    /// Each scope test returns a one-byte bool. The primitives are passed as interface pointers
    /// taken from their wrappers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool Scope1Includes([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

    [return: MarshalAs(UnmanagedType.I1)]
    bool Scope2Includes([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

    [return: MarshalAs(UnmanagedType.I1)]
    bool NetScopeMatches([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

    [return: MarshalAs(UnmanagedType.I1)]
    bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

    [return: MarshalAs(UnmanagedType.I1)]
    bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

    int GetState_CollisionExpansion();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DataSummaryString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ShortDescriptorString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ScopeDescriptorString();

    /// <summary>
    /// This takes a violation as an interface pointer and returns a BSTR that the marshaler frees
    /// after copying.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface), In] IPCB_Violation argV);

    /// <summary>
    /// C# resolves the two ActualCheck overloads at compile time by argument count. They still
    /// occupy two distinct slots in declaration order, so the two-argument form calls the earlier
    /// slot and the three-argument form calls the one after it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

    /// <summary>
    /// The IInterfaceList argument is passed as an interface pointer. The boolean result is
    /// marshaled as one byte, as with the other checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool ActualCheck([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface), In] IInterfaceList argViolations);

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsUnary();

    /// <summary>
    /// This slot uses the same buffer contract as Export_ToParameters, with the caller sizing the
    /// StringBuilder's capacity beforehand. Its position, not its suffixed name, decides which
    /// native method runs.
    /// </summary>
    void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr), In, Out] StringBuilder argParams);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetWhatsThisHelpString();

    /// <summary>
    /// The last two slots pass the minimum as an eight-byte double by value. A new slot can be
    /// appended after them only if the native object exposes a method at that next position.
    /// </summary>
    double GetState_Minimum();

    void SetState_Minimum([In] double argValue);
  }
}
