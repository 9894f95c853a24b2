/*
 * Declares how .NET code calls a native differential-pair routing rule object through COM. The
 * GUID lets a managed cast query the native object for this interface. Every call goes through a
 * vtable slot fixed by the member's position in the declaration. .NET COM interop does not place
 * inherited interface members in a derived interface's vtable, so the primitive and rule members
 * are declared again here. They come first, followed by the gap, width, impedance and sub-stack
 * members specific to this rule.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using rt_basic;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// With InterfaceIsIUnknown the first three slots are QueryInterface, AddRef and Release,
    /// followed by the members below in declaration order with no IDispatch slots. Inserting,
    /// removing or reordering any member shifts every later slot, so calls would land on the wrong
    /// native method. Unless PreserveSig is set, each native method is treated as returning an
    /// HRESULT, and a failing HRESULT is raised as an exception.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EA3AD3C7-F9D0-46DD-A3DD-75675A7B842A")]
    public interface IPCB_DifferentialPairsRoutingRule2 : IPCB_DifferentialPairsRoutingRule, IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// Interface marshaling wraps the returned native pointer in a runtime-callable wrapper; a
        /// null pointer comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals bool as a single byte, whereas the interop default for bool is
        /// four bytes; this width must match on every flag getter and setter below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex is passed through as any int; no range is checked on the managed side.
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

        /// <summary>
        /// Unlike the flag pairs above, this flag has a getter only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        
        /// <summary>
        /// Passing null sends a null interface pointer to the native side.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        
        void SetState_Layer(TV6_Layer argLayer);
        
        /// <summary>
        /// String results use the default COM-method marshaling as a BSTR, which is copied into a
        /// managed string and then freed by the marshaler.
        /// </summary>
        string GetState_ObjectIDString();
        
        string GetState_Identifier();
        
        string GetState_DescriptorString();
        
        string GetState_DetailString();
        
        string GetState_UniqueId();
        
        string GetState_Handle();
        
        /// <summary>
        /// [In] makes the default direction explicit: the string goes out as a BSTR and nothing is
        /// copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        
        /// <summary>
        /// The index is a ushort, so only 0 to 65535 can be read or written through these two
        /// calls.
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
        
        /// <summary>
        /// Net, component, polygon, coordinate and dimension are each exposed as separate getter
        /// and setter pairs, each taking or returning an interface pointer.
        /// </summary>
        TViewableObjectID GetState_ViewableObjectID();
        
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// The address comes back as a raw IntPtr with no AddRef, so it is only meaningful while
        /// the native object is alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        
        /// <summary>
        /// TCoordRect is returned by value, so its managed layout must match the native structure
        /// field for field.
        /// </summary>
        TCoordRect BoundingRectangle();
        
        TCoordRect BoundingRectangleForSelection();
        
        TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        
        /// <summary>
        /// Offsets and targets are passed as raw 32-bit ints, with no conversion or range check on
        /// the managed side.
        /// </summary>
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
        /// With LPWStr, a StringBuilder is passed as a writable wide-character buffer sized from
        /// its Capacity, and the callee's text is copied back after the call. The builder therefore
        /// needs enough Capacity before the call, or the text cannot fit.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        
        int RequiredParamterSpace();

        void SetState_V7Layer(TV7_Layer argL);
        
        TV7_Layer GetState_V7Layer();
        
        TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        
        /// <summary>
        /// All preview arguments are passed by value in order: argColor as an unsigned 32-bit value
        /// and the float arguments as single precision, so each type must match the native
        /// signature exactly.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        
        /// <summary>
        /// The rule-level members start here; their slots follow all the primitive members because
        /// of the declaration order.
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
        
        /// <summary>
        /// Scope expressions go out as BSTRs via the default string marshaling; the [In] attribute
        /// adds nothing beyond the default.
        /// </summary>
        void SetState_Scope1Expression([In] string argValue);
        
        void SetState_Scope2Expression([In] string argValue);
        
        void SetState_RuleKind(TRuleKind argValue);
        
        void SetState_NetScope(TNetScope argValue);
        
        void SetState_LayerKind(TRuleLayerKind argValue);
        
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

        /// <summary>
        /// Scope checks each take interface pointers to primitives and return a one-byte bool, as
        /// with the flags above.
        /// </summary>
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
        /// The two ActualCheck overloads occupy separate, consecutive slots in declaration order,
        /// and C# picks between them by argument count. The first returns a violation interface.
        /// The second reports through argViolations and returns a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// This carries a suffix because it has the same StringBuilder parameter as
        /// Export_ToParameters above; without it C# could not declare both, and each maps to its
        /// own slot.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        
        string GetWhatsThisHelpString();
        
        /// <summary>
        /// Differential-pair members start here. Gap accessors are keyed by a TV7_Layer passed by
        /// value, where [In] changes nothing in marshaling.
        /// </summary>
        int GetState_MaxGap([In] TV7_Layer argL);
        
        int GetState_MinGap([In] TV7_Layer argL);
        
        int GetState_PreferedGap([In] TV7_Layer argL);
        
        /// <summary>
        /// Unlike the gaps, the uncoupled length is read and written without a layer argument.
        /// </summary>
        int GetState_MaxUncoupledLength();
        
        void SetState_MaxGap([In] TV7_Layer argL, int argValue);
        
        void SetState_MinGap([In] TV7_Layer argL, int argValue);
        
        void SetState_PreferedGap([In] TV7_Layer argL, int argValue);
        
        void SetState_MaxUncoupledLength(int argValue);
        
        int GetState_MaxWidth([In] TV7_Layer argL);
        
        int GetState_MinWidth([In] TV7_Layer argL);
        
        int GetState_PreferedWidth([In] TV7_Layer argL);

        /// <summary>
        /// The impedance getters and setters exchange doubles, and the driven flag uses a one-byte
        /// bool like the other flags.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ImpedanceDriven();
        
        double GetState_MinImpedance();
        
        double GetState_MaxImpedance();
        
        double GetState_FavoredImpedance();
        
        void SetState_MaxWidth([In] TV7_Layer argL, int argValue);
        
        void SetState_MinWidth([In] TV7_Layer argL, int argValue);
        
        void SetState_PreferedWidth([In] TV7_Layer argL, int argValue);
        
        void SetState_ImpedanceDriven([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_MinImpedance(double argValue);
        
        void SetState_MaxImpedance(double argValue);
        
        void SetState_FavoredImpedance(double argValue);
        
        /// <summary>
        /// The profile id goes both ways as a BSTR through the default string marshaling.
        /// </summary>
        string GetState_ImpedanceProfileId();
        
        void SetState_ImpedanceProfileId(string argValue);
        
        void Invalidate();
        
        /// <summary>
        /// argStackID is marshaled explicitly as a BSTR, the same form the default would use for a
        /// COM interface string. Each sub-stack accessor combines it with a TV7_Layer.
        /// </summary>
        int GetState_MaxWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        int GetState_MinWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        int GetState_PreferedWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        int GetState_MaxGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        int GetState_MinGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        int GetState_PreferedGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);
        
        /// <summary>
        /// Sub-stack setters take the value last, after the layer and stack id, mirroring the
        /// argument order of the matching getters.
        /// </summary>
        void SetState_MaxGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        void SetState_MinGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        void SetState_PreferedGapAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        void SetState_MaxWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        void SetState_MinWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        void SetState_PreferedWidthAtSubStack([In] TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
        
        /// <summary>
        /// These take a TV6_Layer rather than a TV7_Layer and carry the interface name as a suffix.
        /// They are distinct members with their own slots after the sub-stack members, not
        /// overloads of the TV7_Layer gap accessors.
        /// </summary>
        int GetState_MaxGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL);
        
        int GetState_MinGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL);
        
        int GetState_PreferedGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL);
        
        void SetState_MaxGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL, int argValue);
        
        void SetState_MinGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL, int argValue);
        
        void SetState_PreferedGap_IPCB_DifferentialPairsRoutingRule2([In] TV6_Layer argL, int argValue);
        
        /// <summary>
        /// This setter takes the same single int as SetState_MaxUncoupledLength, so without the
        /// suffix C# could not declare both; each maps to its own native slot.
        /// </summary>
        void SetState_MaxUncoupledLength_IPCB_DifferentialPairsRoutingRule2(int argValue);
    }
}
