/*
 * Declares two COM interfaces that managed code uses to reach native PCB rule and via-stack
 * objects. The aliases at the top give native type names to CLR integer and floating-point types,
 * so the signatures read like the native declarations. Both interfaces are IUnknown-based, so the
 * runtime dispatches each call by vtable slot in declaration order. For that reason the
 * topology-rule interface repeats every member of the primitive and rule interfaces it extends, in
 * their order, and then adds its own two topology accessors. MarshalAs attributes set the native
 * shape of each value: one-byte booleans, interface pointers, wide-character buffers and BSTRs.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


using Angle               = System.Int32;
using BoardID             = System.Int32;
using Coord               = System.Int32;
using Double              = System.Double;
using Enumerated          = System.Int32;
using ErrorCode           = System.Int32;
using Float               = System.Single;
using LayerSetBitmapIndex = System.UInt16;
using LengthArrayIndex    = System.UInt16;
using MaskShapeID         = System.UInt32;
using MemoryToken         = System.Int32;
using NetMaskID           = System.UInt16;
using NumRefs             = System.UInt32;
using NumUnits            = System.UInt32;
using ParameterValue      = System.Int32;
using PolygonPointCount   = System.UInt16;
using RoomID              = System.Int32;
using RuleID              = System.UInt32;
using ShapeSetID          = System.UInt32;
using Short               = System.UInt16;
using TextLength          = System.UInt16;
using Single              = System.Single;
using Unsigned            = System.UInt32;
using Real                = System.Double;

using Standard;


namespace RT_PCB {
  /// <summary>
  /// The Guid is the interface identifier passed to QueryInterface. It has to equal the identifier
  /// the native object answers to, or a cast to this interface fails at run time.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("A4CA5755-5197-4D74-AC94-EEC6EF0F065D")]     // interface IPCB_RoutingTopologyRule


  public        // reveal in TLB
  interface IPCB_RoutingTopologyRule : IPCB_Rule, IPCB_Primitive {

    // Methods and properties
            [return: MarshalAs(UnmanagedType.Interface)]  IPCB_Board GetState_Board();
                                                /// <summary>
                                                /// An InterfaceIsIUnknown interface gets no vtable
                                                /// slots from its C# base interfaces, so every
                                                /// inherited member is declared again here. Adding,
                                                /// removing or reordering any line shifts every later
                                                /// call onto a different native method. Slots are
                                                /// matched by position, not by name.
                                                /// </summary>
                                                TObjectId GetState_ObjectID();
                                               TV6_Layer GetState_Layer();
    /// <summary>
    /// UnmanagedType.I1 marshals the bool as a single byte, with any nonzero value read as true.
    /// Without it the marshaler would assume a four-byte BOOL, which does not match a one-byte
    /// native bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Selected();
                               void SetState_Selected([MarshalAs(UnmanagedType.I1)]            bool argb);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsPreRoute();
                               void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]          bool argb);
    /// <summary>
    /// The flag is addressed by argIndex. Nothing on the managed side checks its range, so an
    /// out-of-range index goes straight to the native implementation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InSelectionMemory(int argIndex);
                               void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_PadCacheRobotFlag();     // only useful for primitives in padcaches
                               void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]   bool argValue);

    /// <summary>
    /// The plain Enabled flag and the Direct and v-prefixed variants below each occupy their own
    /// get/set slot pair. Keeping each getter directly before its setter is part of the slot order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled();
                               void SetState_Enabled([MarshalAs(UnmanagedType.I1)]             bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_Direct();
                               void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]      bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_vNet();
                               void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]        bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_vPolygon();
                               void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]    bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_vComponent();
                               void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]  bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_vCoordinate();
                               void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Enabled_vDimension();
                               void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]  bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Used();                // flag based on Enabled, UserRouted and TopologyUsed
                               void SetState_Used([MarshalAs(UnmanagedType.I1)]                bool argValue);   // so there's no point setting used
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_DRCError();
                               void SetState_DRCError([MarshalAs(UnmanagedType.I1)]            bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_MiscFlag1();
                               void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]           bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_MiscFlag2();
                               void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]           bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_MiscFlag3();
                               void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]           bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_EnableDraw();
                               void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]          bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_Moveable();
                               void SetState_Moveable([MarshalAs(UnmanagedType.I1)]            bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_UserRouted();            // tracks have this flag set when they are connected by a user , PolygonConnect
                               void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]          bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_TearDrop();              // object is a tear drop ( Track/Via or Arc/Via/Pad )
                               void SetState_TearDrop  ([MarshalAs(UnmanagedType.I1)]          bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsTenting();   // Misnomer !  this is "IsSoldermaskExposed"
                               void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]           bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsTenting_Top();
                               void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]       bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsTenting_Bottom();
                               void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]    bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsTestPoint_Top();
                               void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]     bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsTestPoint_Bottom();
                               void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]  bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsAssyTestPoint_Top();
                               void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]     bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsAssyTestPoint_Bottom();
                               void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]  bool argValue);

                                                                                   // object is included in some keepout region in the workspace
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsKeepout();
                               void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]           bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_AllowGlobalEdit();       // to support global editor
                               void SetState_AllowGlobalEdit ([MarshalAs(UnmanagedType.I1)]    bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_PolygonOutline();        // Track is polygon outline , lets allow robots to check this
                               void SetState_PolygonOutline  ([MarshalAs(UnmanagedType.I1)]    bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InBoard();   // old 'InRoom'
                               void SetState_InBoard  ([MarshalAs(UnmanagedType.I1)]          bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InPolygon();
                               void SetState_InPolygon  ([MarshalAs(UnmanagedType.I1)]        bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InComponent();
                               void SetState_InComponent ([MarshalAs(UnmanagedType.I1)]       bool argValue);

    /// <summary>
    /// Each In-flag getter and setter pair below sits at a fixed position, like the flags above.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InNet();
                               void SetState_InNet       ([MarshalAs(UnmanagedType.I1)]       bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InCoordinate();
                               void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]       bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_InDimension();
                               void SetState_InDimension ([MarshalAs(UnmanagedType.I1)]       bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_DrawAsPreview();
                               void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]      bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]          bool GetState_IsElectricalPrim();
         /// <summary>
         /// An interface-typed argument is passed as a raw COM pointer of the declared interface,
         /// and a null reference is passed as a null pointer. The shown code does not decide
         /// whether the native side accepts null.
         /// </summary>
         void SetState_Board(     [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
         void SetState_Layer(     TV6_Layer argLayer);
                                                     /// <summary>
                                                     /// A string return with no MarshalAs attribute uses
                                                     /// the COM default, a BSTR. The marshaler copies it
                                                     /// into a managed string and frees the native copy.
                                                     /// </summary>
                                                     string GetState_ObjectIDString();
                                                     string GetState_Identifier();
                                                     string GetState_DescriptorString();
                                                     string GetState_DetailString();
                                                     string GetState_UniqueId();
                                                     string GetState_Handle();
        /// <summary>
        /// Because of [In], the string is copied to the native side only, and any change the callee
        /// makes is not copied back.
        /// </summary>
        void SetState_UniqueID(                      [In] string argValue);
                                                     ushort GetState_Index();
        void SetState_Index(                         ushort argIndex);
                                                     int  GetState_UnionIndex();
                               void SetState_UnionIndex (int  argValue);
                                       /// <summary>
                                       /// Plane-connect style and the relief, mask-expansion and
                                       /// plane-clearance values below are read-only here; no
                                       /// setters are declared for them.
                                       /// </summary>
                                       TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
                                                     int  GetState_ReliefConductorWidth();
                                                     int  GetState_ReliefEntries();
                                                     int  GetState_ReliefAirGap();
                                                     int  GetState_PasteMaskExpansion();
                                                     int  GetState_SolderMaskExpansion();
                                                     int  GetState_PowerPlaneClearance();
                                                     int  GetState_PowerPlaneReliefExpansion();

            /// <summary>
            /// The five getters below return related objects as interface pointers. A null pointer
            /// from the native side arrives as a null reference.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)]           IPCB_Net GetState_Net();
            [return: MarshalAs(UnmanagedType.Interface)]     IPCB_Component GetState_Component();
            [return: MarshalAs(UnmanagedType.Interface)]       IPCB_Polygon GetState_Polygon();
            [return: MarshalAs(UnmanagedType.Interface)]    IPCB_Coordinate GetState_Coordinate();
            [return: MarshalAs(UnmanagedType.Interface)]     IPCB_Dimension GetState_Dimension();
                                                       TViewableObjectID GetState_ViewableObjectID();
    void SetState_Net       ( [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
    void SetState_Component ( [MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
    void SetState_Polygon   ( [MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
    void SetState_Coordinate( [MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
    void SetState_Dimension ( [MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

                                                     /// <summary>
                                                     /// The address comes back as a bare IntPtr. Holding
                                                     /// it neither keeps the native object alive nor makes
                                                     /// it safe to dereference.
                                                     /// </summary>
                                                     IntPtr I_ObjectAddress();
                                        /// <summary>
                                        /// TCoordRect is returned by value, so its managed layout
                                        /// has to match the native struct field for field, or the
                                        /// rectangle arrives garbled.
                                        /// </summary>
                                        Basic.TCoordRect BoundingRectangle();
                                        Basic.TCoordRect BoundingRectangleForSelection();
                                        Basic.TCoordRect BoundingRectangleForPainting();
    [return: MarshalAs(UnmanagedType.I1)] bool IsHidden();
    [return: MarshalAs(UnmanagedType.I1)] bool IsFreePrimitive();
    /// <summary>
    /// The returned answer depends on the file-format version passed in, so the same primitive can
    /// be saveable for one version and not another.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)] bool IsSaveable(    TAdvPCBFileFormatVersion argVer);
    void MoveByXY(          Coord argX, Coord argY);
    void MoveToXY(          Coord argX, Coord argY);
    void RotateBy(          double argngle);
    void FlipXY(            int argxis, TMirrorOperation argMirrOp);
    void Mirror(            int argxis, TMirrorOperation argMirrOp);
    void SwapLayerPairs();
    void GraphicallyInvalidate();
    /// <summary>
    /// BeginModify, EndModify and CancelModify stay in three adjacent slots in this order. A caller
    /// pairs BeginModify with either EndModify or CancelModify.
    /// </summary>
    void BeginModify();
    void EndModify();
    void CancelModify();
    /// <summary>
    /// A StringBuilder marshaled as LPWStr becomes a writable wide-character buffer sized by its
    /// Capacity. The callee writes into it in place, so the caller must reserve enough capacity
    /// before the call, and the managed text reflects what was written afterwards.
    /// </summary>
    void Export_ToParameters(  [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
     /// <summary>
     /// Only the slot position binds this method to native code, so the spelling of the name has no
     /// effect on dispatch. Managed callers, however, compile against the name as written.
     /// </summary>
     int RequiredParamterSpace();
    void SetState_V7Layer(                           Basic.TV7_Layer argL);
            Basic.TV7_Layer GetState_V7Layer();
            Basic.TCoordRect BoundingRectangleChildren();
             /// <summary>
             /// Replicate returns a new interface pointer to a primitive. The returned object is a
             /// separate COM reference from the one the call was made on.
             /// </summary>
             [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive Replicate();
    /// <summary>
    /// The eight preview arguments are passed by value in this exact order and with these widths.
    /// Swapping two same-typed arguments would still compile but would pass the wrong values.
    /// </summary>
    void SetState_Preview(  [MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

    // may be overridden by base classes
           string GetState_Scope1Expression();
           /// <summary>
           /// The rule part of the vtable continues here, directly after the last primitive slot
           /// and in the fixed order of the rule interface.
           /// </summary>
           string GetState_Scope2Expression();
          TRuleKind GetState_RuleKind();
        TNetScope GetState_NetScope();
        TRuleLayerKind GetState_LayerKind();
        string GetState_Comment();
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DRCEnabled();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DefinedByLogicalDocument();
        void SetState_Scope1Expression(                   [In] string argValue);
        void SetState_Scope2Expression(                   [In] string argValue);
        void SetState_RuleKind(                           TRuleKind argValue);
        void SetState_NetScope(                           TNetScope argValue);
        void SetState_LayerKind(                          TRuleLayerKind argValue);
        void SetState_Comment(                            string argValue);
        void SetState_Name(                               string argValue);
        void SetState_DRCEnabled(                         [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument(           [MarshalAs(UnmanagedType.I1)] bool argValue);
           /// <summary>
           /// Priority returns a 16-bit unsigned value, so the marshaler passes it through
           /// unchanged and never sign-extends it.
           /// </summary>
           ushort Priority();
        [return: MarshalAs(UnmanagedType.I1)] bool ScopeKindIsValid(       TScopeKind argScopeKind);
        /// <summary>
        /// Scope1Includes and Scope2Includes each test one primitive against one scope expression.
        /// NetScopeMatches and CheckBinaryScope take two primitives, and CheckUnaryScope takes one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool Scope1Includes(         [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)] bool Scope2Includes(         [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)] bool NetScopeMatches(        [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)] bool CheckBinaryScope(       [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)] bool CheckUnaryScope(        [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
         int       GetState_CollisionExpansion();
            string GetState_DataSummaryString();
            string GetState_ShortDescriptorString();
            string GetState_ScopeDescriptorString();
            string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
            /// <summary>
            /// This overload returns a single violation interface pointer.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)] IPCB_Violation ActualCheck(  [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
    /// <summary>
    /// The two ActualCheck overloads occupy consecutive, separate slots. C# chooses between them by
    /// argument list, while the native side sees only positions. This one returns a one-byte bool
    /// and also takes a list interface, argViolations.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)] bool ActualCheck(  [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
     [return: MarshalAs(UnmanagedType.I1)] bool IsUnary();
            /// <summary>
            /// This second export uses the same caller-sized wide-character buffer rule as
            /// Export_ToParameters above. It is a separate slot with a different name, so the two
            /// cannot be merged.
            /// </summary>
            void Export_ToParameters_IPCB_Rule(  [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
            string GetWhatsThisHelpString();

    // IPCB_RoutingTopologyRule
    TNetTopology GetState_Topology();
       /// <summary>
       /// These two topology accessors are the last slots of the interface. A member appended after
       /// them only works if the native interface has a matching slot at that position.
       /// </summary>
       void SetState_Topology(TNetTopology argValue);
  }



  /// <summary>
  /// This interface lists no base interfaces, so its first method takes the slot directly after the
  /// three IUnknown methods.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("9975A39D-5E6B-4EC1-9637-6CB14F268F15")]     // interface IPCB_RoutingViaStackInfo


  public        // reveal in TLB
  interface IPCB_RoutingViaStackInfo {
             /// <summary>
             /// The count and the indexed getter are meant to be used together to walk the via
             /// data. argIndex is not range-checked on the managed side.
             /// </summary>
             int           GetState_ViaDataCount();
              [return: MarshalAs(UnmanagedType.Interface)] IPCB_ViaRoutingDataInfo GetState_ViaDataInfo(int argIndex); 
              /// <summary>
              /// Here BStr is stated explicitly. The native side allocates the string, and the
              /// marshaler frees it after copying it to managed memory.
              /// </summary>
              [return: MarshalAs(UnmanagedType.BStr)] string      GetState_Title();
              /// <summary>
              /// Returns the via data as an interface pointer, separately from the indexed getter.
              /// A null pointer from the native side arrives as a null reference.
              /// </summary>
              [return: MarshalAs(UnmanagedType.Interface)] IPCB_ViaRoutingDataInfo FirstViaDataInfo();
  }

}
