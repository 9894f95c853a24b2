using System;
using System.Runtime.InteropServices;
using System.Text;
using rt_basic;
using Basic;

namespace RT_PCB
{
  /// <summary>
  /// Method order is the COM vtable layout, because an InterfaceIsIUnknown interface exposes only
  /// the members declared in it. Members inherited from IPCB_Rule and IPCB_Primitive are not part
  /// of its vtable, so they are declared again here. Inserting, removing or reordering any method
  /// shifts every later slot, and calls then land on the wrong native function.
  /// </summary>
  [
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("1205B18E-827C-431C-ACE1-4F154E8AF5B5")
  ]
  public interface IPCB_MaxMinWidthConstraint : IPCB_Rule, IPCB_Primitive
  {
    /// <summary>
    /// Returns the PCB_Board that this primitive is on
    /// </summary>
    /// <returns>PCB_Board object</returns>
    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    /// <summary>
    /// Object identifier
    /// </summary>
    /// <returns>return this primitive’s object identifier</returns>
    TObjectId GetState_ObjectID();

    /// <summary>
    /// Returns the PCB layer that this primitive is on. In a multilayer board this will always return eMultiLayer
    /// </summary>
    /// <returns>primitive layer</returns>
    TV6_Layer GetState_Layer();

    /// <summary>
    /// Returns true if this object is currently selected on the board
    /// </summary>
    /// <returns>true if this object is currently selected on the board</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    /// <summary>
    /// Every bool here crosses as a one-byte value (I1) in both directions. Dropping the attribute
    /// makes the marshaler use a four-byte BOOL, which no longer matches the native signature.
    /// </summary>
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// Returns true if this object is currently a Pre-Route
    /// </summary>
    /// <returns>true if this object is currently a Pre-Route</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    /// <summary>
    /// Setter paired with GetState_IsPreRoute. Each Get/Set pair keeps its own slot, so the two
    /// must stay adjacent in the order shown.
    /// </summary>
    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// Returns true if this object has been saved in the SelectionMemoryIndex (Blob)
    /// </summary>
    /// <returns>true if this object is in the SelectionMemoryIndex</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argIndex);

    /// <summary>
    /// argIndex selects the selection-memory slot. The same index must be passed to
    /// GetState_InSelectionMemory to read back the value written here.
    /// </summary>
    void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// The flag crosses as a one-byte bool, like the other flags on this interface.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag();

    void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Is the current rule/primitive Enabled by default because enabling it resets Used to true
    /// </summary>
    /// <returns>the Enabled state</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();

    /// <summary>
    /// Suppress the current rule/primitive from being used in the board without having to delete it
    /// </summary>
    void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Is the current rule/primitive Enabled directly
    /// </summary>
    /// <returns>the Enabled state</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_Direct();

    /// <summary>
    /// Writes the direct Enabled state only. SetState_Enabled is the call described as also
    /// affecting Used.
    /// </summary>
    void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// The Enabled_v* pairs are separate one-byte flags, each with its own vtable slot.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vNet();

    void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon();

    void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vComponent();

    void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate();

    void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vDimension();

    void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Used();

    /// <summary>
    /// Used is one-byte marshalled like the others. Per the SetState_Enabled notes, enabling the
    /// object also sets it to true.
    /// </summary>
    void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCError();

    void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag1();

    void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag2();

    void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag3();

    void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw();

    void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_Moveable();

    void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Returns true if this track is directly user routed
    /// </summary>
    /// <returns>true if this track is directly user routed</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_UserRouted();

    void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// deprecated 通过m_Move7.Flags2判断元件的tear drop确认
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_TearDrop();

    /// <summary>
    /// deprecated 通过m_Move7.Flags2判断元件的tear drop确认
    /// </summary>
    void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting();

    void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Top();

    void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom();

    void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top();

    void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom();

    void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top();

    void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom();

    void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsKeepout();

    void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Allows the current object to be editable in the global edit dialogs
    /// </summary>
    /// <returns>the Allow State</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit();

    void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// A polygon outline track
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_PolygonOutline();

    void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InBoard();

    void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InPolygon();

    void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InComponent();

    void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InNet();

    void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InCoordinate();

    void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_InDimension();

    void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_DrawAsPreview();

    void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();

    /// <summary>
    /// The board is passed as a COM interface pointer, not as a managed object.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)]
                        IPCB_Board argBoard);

    /// <summary>
    /// Sets the V6 layer. SetState_V7Layer further down sets the layer that GetState_V7Layer
    /// reports as the true layer.
    /// </summary>
    void SetState_Layer(TV6_Layer argLayer);

    string GetState_ObjectIDString();

    string GetState_Identifier();

    string GetState_DescriptorString();

    string GetState_DetailString();

    /// <summary>
    /// The Unique Id for this free primitive only. Not for Pad, Via etc.
    /// </summary>
    string GetState_UniqueId();
    // read only

    string GetState_Handle();

    /// <summary>
    /// The Unique Id for this free primitive only. Not for Pad, Via etc.
    /// </summary>
    void SetState_UniqueID([In] string argValue);

    /// <returns>Returns the index of the PCB object in the EDB. Used internally by RoboTables.</returns>
    ushort GetState_Index();

    /// <summary>
    /// The index is an unsigned 16-bit value, so it cannot go beyond 65535.
    /// </summary>
    void SetState_Index(ushort argIndex);

    /// <returns>Fast union index</returns>
    int GetState_UnionIndex();

    /// <summary>
    /// Setter for the fast union index returned by GetState_UnionIndex.
    /// </summary>
    void SetState_UnionIndex(int argValue);

    TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

    int GetState_ReliefConductorWidth();

    int GetState_ReliefEntries();

    int GetState_ReliefAirGap();

    int GetState_PasteMaskExpansion();

    int GetState_SolderMaskExpansion();

    int GetState_PowerPlaneClearance();

    int GetState_PowerPlaneReliefExpansion();

    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Net GetState_Net();

    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Component GetState_Component();

    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Polygon GetState_Polygon();

    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Coordinate GetState_Coordinate();

    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Dimension GetState_Dimension();

    TViewableObjectID GetState_ViewableObjectID();

    void SetState_Net([MarshalAs(UnmanagedType.Interface)]
                      IPCB_Net argValue);

    void SetState_Component([MarshalAs(UnmanagedType.Interface)]
                            IPCB_Component argValue);

    void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]
                          IPCB_Polygon argValue);

    void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]
                             IPCB_Coordinate argValue);

    void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]
                            IPCB_Dimension argValue);

    /// <summary>
    /// The result is a raw native address carried as IntPtr. It is not a managed reference and is
    /// not kept alive by the caller.
    /// </summary>
    IntPtr I_ObjectAddress();
    // This object's 'address' in the EDB as an integer

    /// <summary>
    /// In the current UI units Board.DisplayUnit - this does not include polygon clearance extent because
    /// that is specific the the highlighting strategy of PCB_Polygon.
    /// </summary>
    /// <returns>the bounding box (left,top) (right,bottom) For Polygon see PCB_Polygon.GetBigHeight() and Width() for more accurate user values</returns>
    TCoordRect BoundingRectangle();

    /// <summary>
    /// This rectangle is purposefully slightly large so the selection rule collisions will capture nets that
    /// are very close to the object being moved
    /// </summary>
    /// <returns>the bounding box for drop actions</returns>
    TCoordRect BoundingRectangleForSelection();

    /// <returns>the bounding box for painting</returns>
    TCoordRect BoundingRectangleForPainting();

    [return : MarshalAs(UnmanagedType.I1)]
    bool IsHidden();
    // Hidden if not on displayed layer

    /// <returns>true if object is a free primitive</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive();

    /// <summary>
    /// argVer names the file format version to test saveability against.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool IsSaveable(TAdvPCBFileFormatVersion argVer);
    // ADVPCB_6x, ADVPCB_7_0/ADVPCB_7x

    /// <summary>
    /// MoveByXY
    /// </summary>
    void MoveByXY(int argX, int argY);

    /// <summary>
    /// MoveToXY
    /// </summary>
    void MoveToXY(int argX, int argY);

    /// <summary>
    /// The angle crosses as a double, so fractional rotations are allowed.
    /// </summary>
    void RotateBy(double argngle);

    /// <summary>
    /// argxis and argMirrOp go to the native flip unchanged. Mirror has the same parameters and a
    /// separate slot.
    /// </summary>
    void FlipXY(int argxis, TMirrorOperation argMirrOp);

    void Mirror(int argxis, TMirrorOperation argMirrOp);

    void SwapLayerPairs();

    /// <summary>
    /// This method graphically invalidates the object.
    /// If a polygon then the actual area that needs to be invalidated
    /// is slightly larger than GetState_BoundingRectangle function
    /// suggests because of the highlighting rect, which is of fixed size.
    /// Used by RoboExtractor to change colors on the board.
    /// </summary>
    void GraphicallyInvalidate();

    /// <summary>
    /// Backup into the BroadCaster, call this before changing any properties
    /// except for properties changed internally by invoking Move or Rotate or Flip
    /// </summary>
    void BeginModify();

    /// <summary>
    /// Backup into the BroadCaster, call this after changing properties
    /// BroadCaster.Undo will restore state to BeginModify
    /// except for properties changed internally by Move or Rotate or Flip
    /// Speeds up undo/redo 10x.
    /// </summary>
    void EndModify();

    /// <summary>
    /// BeginModify was in error and is not required
    /// </summary>
    void CancelModify();

    /// <summary>
    /// argParams is marshalled as an LPWStr buffer that the native side writes into. Its capacity
    /// must be at least RequiredParamterSpace() characters before the call, or the written
    /// parameters do not fit.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]
                             StringBuilder argParams);

    /// <summary>
    /// Writing parameters requires buffers to be at least this many characters.
    /// </summary>
    int RequiredParamterSpace();

    /// <summary>
    /// Sets the layer that GetState_V7Layer returns as the true PCB layer. This is separate from
    /// the V6 SetState_Layer.
    /// </summary>
    void SetState_V7Layer(TV7_Layer argL);

    TV7_Layer GetState_V7Layer();
    // The true PCB layer

    TCoordRect BoundingRectangleChildren();

    /// <summary>
    /// Replicate an existing PCB_Object
    /// </summary>
    /// <returns>New copy of this object</returns>
    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// The argument order and types must match the native signature exactly. These are one I1 bool,
    /// a uint color, float opacity, two ints, then three floats.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight,
                          float argsx, float argsy, float argSZ);

    /// <summary>
    /// Returns a Scope 1 expression
    /// </summary>
    /// <returns>Scope 1 Expression</returns>
    string GetState_Scope1Expression();

    /// <summary>
    /// Returns a Scope 2 expression
    /// </summary>
    /// <returns>Scope 2 Expression</returns>
    string GetState_Scope2Expression();

    /// <summary>
    /// Returns the Rule type e.g. eRule_Clearance, eRule_Width, etc.
    /// </summary>
    TRuleKind GetState_RuleKind();

    /// <summary>
    /// Returns the net scope for this rule
    /// </summary>
    TNetScope GetState_NetScope();

    /// <summary>
    /// Returns the LayerKind for this rule
    /// </summary>
    TRuleLayerKind GetState_LayerKind();

    string GetState_Comment();

    /// <summary>
    /// Use GetState_ShortDescriptorString for the rule name
    /// </summary>
    string GetState_Name();

    /// <summary>
    /// Check to see if DRCEnabled
    /// </summary>
    /// <returns>true if rule is DRCEnabled</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCEnabled();

    /// <summary>
    /// Has been created via a logical document e.g. copy done from project to PCB.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_DefinedByLogicalDocument();

    /// <summary>
    /// The scope1 Expression e.g. 'InNet(NetVCC)'. Call GetState_DataSummaryString if exceptions occur.
    /// </summary>
    void SetState_Scope1Expression([In] string argValue);

    /// <summary>
    /// The scope2 Expression e.g. 'InNet(NetVCC)'. Call GetState_DataSummaryString if exceptions occur.
    /// </summary>
    void SetState_Scope2Expression([In] string argValue);

    /// <summary>
    /// The type of the Rule
    /// </summary>
    void SetState_RuleKind(TRuleKind argValue);

    /// <summary>
    /// Set the Net Scope of the Rule
    /// </summary>
    void SetState_NetScope(TNetScope argValue);

    /// <summary>
    /// Set the Layer for this rule
    /// </summary>
    void SetState_LayerKind(TRuleLayerKind argValue);

    /// <summary>
    /// The comment text crosses as a default-marshalled string.
    /// </summary>
    void SetState_Comment(string argValue);

    /// <summary>
    /// Set the rule name only for classes
    /// </summary>
    void SetState_Name(string argValue);

    /// <summary>
    /// Turns DRC checking of this rule on or off, as reported by GetState_DRCEnabled.
    /// </summary>
    void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Priority is an unsigned 16-bit value.
    /// </summary>
    ushort Priority();

    /// <summary>
    /// Tests whether argScopeKind is valid for this rule.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool ScopeKindIsValid(TScopeKind argScopeKind);

    /// <summary>
    /// Evaluates argP against the Scope1 expression. Scope2Includes does the same against the
    /// Scope2 expression.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool Scope1Includes([MarshalAs(UnmanagedType.Interface)]
                        IPCB_Primitive argP);
    // argP against Scope1Expression

    [return : MarshalAs(UnmanagedType.I1)]
    bool Scope2Includes([MarshalAs(UnmanagedType.Interface)]
                        IPCB_Primitive argP);
    // argP against Scope2Expression

    [return : MarshalAs(UnmanagedType.I1)]
    bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)]
                         IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]
                                               IPCB_Primitive argP2);
    // netScope against argP1, argP2

    [return : MarshalAs(UnmanagedType.I1)]
    bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)]
                          IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]
                                                IPCB_Primitive argP2);
    // between argP1 - argP2

    [return : MarshalAs(UnmanagedType.I1)]
    bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)]
                         IPCB_Primitive argP);
    // within argP

    int GetState_CollisionExpansion();
    // Used to detect over scope crossing by insufficient clearance

    string GetState_DataSummaryString();
    // For rule tracing

    string GetState_ShortDescriptorString();

    string GetState_ScopeDescriptorString();
    // i.e. Track,Any

    string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)]
                                              IPCB_Violation argV);

    /// <summary>
    /// This overload and the next share a name but hold separate vtable slots in this order. One
    /// returns a single violation; the other adds violations to argViolations and returns a
    /// one-byte bool. Swapping them swaps their slots.
    /// </summary>
    [return : MarshalAs(UnmanagedType.Interface)]
    IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)]
                               IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]
                                                     IPCB_Primitive argP2);
    // Checks the Scope

    [return : MarshalAs(UnmanagedType.I1)]
    bool ActualCheck([MarshalAs(UnmanagedType.Interface)]
                     IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]
                                           IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)]
                                                                 IInterfaceList argViolations);
    // Checks the Scope

    /// <returns>true if rule is unary</returns>
    [return : MarshalAs(UnmanagedType.I1)]
    bool IsUnary();

    /// <summary>
    /// This is a second export slot with the same buffer rule as Export_ToParameters. The
    /// StringBuilder must hold at least RequiredParamterSpace() characters.
    /// </summary>
    void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)]
                                       StringBuilder argParams);

    string GetWhatsThisHelpString();

    /// <summary>
    /// Widths are per layer and are read for the TV7_Layer given. The *AtSubStack variants below
    /// add a sub-stack id to the lookup.
    /// </summary>
    int GetState_MaxWidth([In]
                          TV7_Layer argL);

    int GetState_MinWidth([In]
                          TV7_Layer argL);

    int GetState_FavoredWidth([In]
                              TV7_Layer argL);

    /// <summary>
    /// Impedance limits are doubles, separate from the integer width limits.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_ImpedanceDriven();

    double GetState_MinImpedance();

    double GetState_MaxImpedance();

    double GetState_FavoredImpedance();

    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_CheckConnectedCopper();

    /// <summary>
    /// The width setters take the layer first and then the value, mirroring the getters above.
    /// </summary>
    void SetState_MaxWidth([In]
                           TV7_Layer argL, int argValue);

    void SetState_MinWidth([In]
                           TV7_Layer argL, int argValue);

    void SetState_FavoredWidth([In]
                               TV7_Layer argL, int argValue);

    void SetState_ImpedanceDriven([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_MinImpedance(double argValue);

    void SetState_MaxImpedance(double argValue);

    void SetState_FavoredImpedance(double argValue);

    void SetState_CheckConnectedCopper([MarshalAs(UnmanagedType.I1)] bool argValue);

    string GetState_ImpedanceProfileId();

    void SetState_ImpedanceProfileId(string argValue);

    void Invalidate();

    /// <summary>
    /// argStackID is marshalled as a BSTR, unlike the default-marshalled strings elsewhere on this
    /// interface.
    /// </summary>
    int GetState_MaxWidthAtSubStack([In]
                                    TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                    string argStackID);

    int GetState_MinWidthAtSubStack([In]
                                    TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                    string argStackID);

    int GetState_FavoredWidthAtSubStack([In]
                                        TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                        string argStackID);

    /// <summary>
    /// Reports whether argL has a definition within the sub-stack argStackID. The id is passed as a
    /// BSTR.
    /// </summary>
    [return : MarshalAs(UnmanagedType.I1)]
    bool GetState_IsLayerDefined([In]
                                 TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                 string argStackID);

    /// <summary>
    /// Sub-stack setters take the layer, then the BSTR stack id, then the value, in that order.
    /// </summary>
    void SetState_MaxWidthAtSubStack([In]
                                     TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                     string argStackID, int argValue);

    void SetState_MinWidthAtSubStack([In]
                                     TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                     string argStackID, int argValue);

    void SetState_FavoredWidthAtSubStack([In]
                                         TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)]
                                                         string argStackID, int argValue);
  }
}
