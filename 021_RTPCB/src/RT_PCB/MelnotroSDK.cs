/*
 * Declares two COM interfaces through which managed code calls native PCB objects: one for a
 * layer-pairs design rule and one for a set of layers. Both are IUnknown-based, so the runtime
 * binds each declared method to a native vtable slot by its position in the declaration, not by
 * its name. The rule interface carries a long run of primitive accessors, then generic rule
 * members, then its own layer-pair accessors. The layer-set interface exposes set operations that
 * hand back further IPCB_LayerSet references. bool values are marshaled as single bytes, and
 * interface-typed values are marshaled as COM interface pointers.
 */
using RT_PCB;
using RT_PCB_FPGA;
using rt_basic;
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// With IUnknown layout, the runtime builds the vtable only from members declared directly in
    /// this interface, placed after the three IUnknown slots. Members of IPCB_Rule and
    /// IPCB_Primitive are not laid out here, so every native slot up to the last one used must
    /// appear below, in native order. Inserting, removing or reordering any member shifts every
    /// later call onto a different native function.
    /// </summary>
    [ComVisible(true)]
    [Guid("D98569D9-6FAF-4AEB-928E-943CE19ABC0A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_LayerPairsRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// Interface-typed returns come back as runtime callable wrappers around the native object,
        /// and a null native pointer becomes null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 makes the marshaler read and write a single byte. Without it, a bool is
        /// marshaled as a four-byte Win32 BOOL and no longer matches the one-byte value exchanged
        /// here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// The value parameter carries I1 as well, because parameters and return values are
        /// marshaled independently and each needs its own attribute.
        /// </summary>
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
        /// These setters are declared after the whole run of flag accessors rather than beside
        /// their getters; only position decides which slot each one calls.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// On a COM interface, string results are marshaled as BSTRs by default. The marshaler
        /// copies each one into a managed string and frees the native one.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] matches the default for a string passed by value: the argument goes out as a BSTR
        /// and nothing is copied back.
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
        /// Returns a raw native address as an IntPtr, and the runtime does no lifetime tracking for
        /// it.
        /// </summary>
        IntPtr I_ObjectAddress();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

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
        /// The StringBuilder is marshaled as a wide-character buffer sized by the builder's
        /// capacity. The native side writes into it and the marshaler copies the text back, so the
        /// caller must reserve enough capacity before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

        int RequiredParamterSpace();

        /// <summary>
        /// The V7 layer accessors use Basic.TV7_Layer, a different type from the TV6_Layer taken by
        /// GetState_Layer and SetState_Layer.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate is typed to return IPCB_Primitive, not this interface. Reaching rule members
        /// on the copy needs a C# cast on the wrapper, which performs a QueryInterface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// All eight arguments are matched to the native signature by position: argEnable as one
        /// byte, argColor as an unsigned 32-bit value, and the float arguments as 4-byte singles.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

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

        void SetState_Scope1Expression([In] string argValue);

        void SetState_Scope2Expression([In] string argValue);

        void SetState_RuleKind(TRuleKind argValue);

        void SetState_NetScope(TNetScope argValue);

        void SetState_LayerKind(TRuleLayerKind argValue);

        void SetState_Comment(string argValue);

        void SetState_Name(string argValue);

        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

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

        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// ActualCheck is overloaded, and each overload is its own vtable slot in declaration
        /// order. The first returns a violation object; the second fills an IInterfaceList and
        /// returns a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// A second export slot with the same caller-sized wide-character buffer contract as
        /// Export_ToParameters. The distinct name is needed because two members with identical
        /// signatures cannot be overloaded in C#.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

        string GetWhatsThisHelpString();

        /// <summary>
        /// The layer-pairs accessors come last, as the final slots of this interface, after all the
        /// inherited members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnforceLayerPairs();

        void SetState_EnforceLayerPairs([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    /// <summary>
    /// Each DoNotUse_ member only occupies a native slot so that later members line up. Its numeric
    /// suffix is its zero-based slot index among this interface's own methods: Contains is 0, the
    /// next two Include overloads are 1 and 2, DoNotUse_Include_3 is 3, and DoNotUse_ToString_31 is
    /// 31. Removing a placeholder would move every later member down one slot.
    /// </summary>
    [ComVisible(true)]
    [Guid("FDEB86B7-224D-4616-800C-D661E169A09E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_LayerSet
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool Contains(Basic.TV7_Layer argL);

        /// <summary>
        /// Include has five overloads, each a separate slot in declaration order: 1, 2, 4, 5 and 6,
        /// with a placeholder at 3 between them. The overload C# picks from the argument type
        /// decides which native function runs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Include(Basic.TV7_Layer argL);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Include([MarshalAs(UnmanagedType.Interface)] IPCB_LayerIterator argL);

        void DoNotUse_Include_3();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Include([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argL);

        /// <summary>
        /// The TV6_LayerSet structure is passed by reference, that is as a pointer, and is marked
        /// input only so the marshaler does not copy it back after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Include([In] ref TV6_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Include(TV6_Layer argL);

        void DoNotUse_IncludeA_7();

        /// <summary>
        /// Exclude has a single usable overload, at slot 8; slots 9 and 10 after it are
        /// placeholders.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Exclude(Basic.TV7_Layer argL);

        void DoNotUse_ExcludeA_9();

        void DoNotUse_Exclude_10();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet ExcludeAllLayers();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFinite();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator LayerIterator();

        Basic.TV7_Layer GetFirstLayer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet ExcludeSignalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet ExcludeMechanicalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet ExcludeInternalPlaneLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeSignalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeMiscLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeMechanicalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeInternalPlaneLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeStandardLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet IncludeAllLayers();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsInternalPlaneLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Complement();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Intersection([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Union([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsAllLayers();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEmpty();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet Replicate();

        void DoNotUse_ToString_31();

        /// <summary>
        /// The EqualTo overloads sit at slots 32 and 33. One compares with another IPCB_LayerSet
        /// interface; the other takes a TLayerPartitionSet value directly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EqualTo([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.I1)]
        bool EqualTo(TLayerPartitionSet argLayerSet);

        /// <summary>
        /// This placeholder is slot 34, the last one declared. Any member added after it must
        /// follow the native order beyond this slot.
        /// </summary>
        void DoNotUse_SerializeToString_34();
    }
}
