/*
 * Declares a COM interface, identified by its GUID, through which managed code reads and writes
 * the state of an unmanaged rule object. The state covers object flags, layer and board links,
 * scope expressions and checks, and plane-connect and relief values, some of them per primitive
 * type. The interface is IUnknown-based, so the runtime binds each method by its slot position and
 * not by its name. The members therefore form one fixed sequence: primitive members first, then
 * rule members, then connect-style members. Bools cross as one-byte values and object references
 * as interface pointers.
 */
namespace RT_PCB
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// IPCB_Rule and IPCB_Primitive are listed as bases, but COM interop does not put
    /// base-interface members into the vtable of an IUnknown-based interface. Every inherited
    /// member is therefore declared again here, in slot order. Inserting, removing or reordering a
    /// member shifts every later slot, and calls then land on the wrong unmanaged method.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4FBB9EC8-3D4E-4973-952A-7DD9BAD70C6C")]
    public interface IPCB_PowerPlaneConnectStyleRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// The returned pointer is wrapped in a runtime callable wrapper, and a null pointer
        /// arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte, with nonzero read as true. Without it
        /// the default COM marshaling would use a wider bool type and read the wrong width. Each I1
        /// attribute in this interface has this role.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);


        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);


        /// <summary>
        /// Unlike the other flags, this one is addressed by argIndex, so each index has its own
        /// getter and setter value.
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
        /// No matching setter is declared, so this flag is read-only through this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// The board setter follows the last flag getter and is not placed next to GetState_Board.
        /// This is slot order, so it must stay here.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);


        void SetState_Layer(TV6_Layer argLayer);



        /// <summary>
        /// String results are marshaled by default as BSTRs. The runtime copies each one into a
        /// managed string and frees the unmanaged copy.
        /// </summary>
        string GetState_ObjectIDString();


        string GetState_Identifier();


        string GetState_DescriptorString();


        string GetState_DetailString();


        string GetState_UniqueId();


        string GetState_Handle();


        /// <summary>
        /// [In] makes the string a one-way copy to the unmanaged side; changes made there are not
        /// copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);


        ushort GetState_Index();

        void SetState_Index(ushort argIndex);


        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);



        /// <summary>
        /// This getter and GetState_PlaneConnectStyle further down both return TPlaneConnectStyle,
        /// but they are separate slots and are called separately.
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
        /// The address comes back as a raw IntPtr. The garbage collector does not track it, and the
        /// caller gets no reference to keep the object alive.
        /// </summary>
        System.IntPtr I_ObjectAddress();


        /// <summary>
        /// TCoordRect is returned by value, so each call hands back its own rectangle struct.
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
        /// The StringBuilder is passed as a writable wide-character buffer whose size is its
        /// Capacity, and the callee's text is copied back into it. Text beyond that capacity has
        /// nowhere to go, so set Capacity before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);


        int RequiredParamterSpace();


        /// <summary>
        /// The V7 layer accessors sit after the TV6_Layer ones and are separate slots; neither pair
        /// replaces the other in the vtable.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);


        Basic.TV7_Layer GetState_V7Layer();


        Basic.TCoordRect BoundingRectangleChildren();


        /// <summary>
        /// The result is a new interface pointer typed as IPCB_Primitive. Reaching this interface
        /// again needs a cast, which makes the runtime query for this interface's GUID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();


        /// <summary>
        /// Arguments go positionally: argColor as an unsigned 32-bit value, the three floats as
        /// four-byte singles and the ints as 32-bit values. Changing their order or types changes
        /// the unmanaged stack layout.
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


        /// <summary>
        /// Unlike SetState_Scope1Expression and SetState_UniqueID, these string parameters have no
        /// [In]. They are still passed only toward the callee, because by-value strings are
        /// marshaled in by default.
        /// </summary>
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
        /// The two ActualCheck overloads take consecutive slots. C# tells them apart by argument
        /// count, and overloading does not affect slot binding.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);


        /// <summary>
        /// This overload takes an extra IInterfaceList pointer and returns a one-byte bool instead
        /// of a violation interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);


        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();


        /// <summary>
        /// The suffix keeps this name apart from Export_ToParameters above, which has the same
        /// parameters. C# forbids two members with one name and signature, and the unmanaged call
        /// depends only on the slot, not the name.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        string GetWhatsThisHelpString();


        TPlaneConnectStyle GetState_PlaneConnectStyle();


        int GetState_ReliefExpansion();


        /// <summary>
        /// Like Export_ToParameters_IPCB_Rule, these three suffixed getters share their parameter
        /// lists with GetState_ReliefConductorWidth, GetState_ReliefEntries and
        /// GetState_ReliefAirGap declared earlier. The suffix only makes the C# names unique and
        /// does not change binding.
        /// </summary>
        int GetState_ReliefConductorWidth_IPCB_PowerPlaneConnectStyleRule();


        int GetState_ReliefEntries_IPCB_PowerPlaneConnectStyleRule();


        int GetState_ReliefAirGap_IPCB_PowerPlaneConnectStyleRule();


        /// <summary>
        /// These setters pair with the untyped getters just above. Each takes one value and no
        /// primitive type.
        /// </summary>
        void SetState_PlaneConnectStyle(TPlaneConnectStyle argValue);

        void SetState_ReliefExpansion(int argValue);

        void SetState_ReliefConductorWidth(int argValue);

        void SetState_ReliefEntries(int argValue);

        void SetState_ReliefAirGap(int argValue);



        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SamePadAndViaParams();


        /// <summary>
        /// The ByType getters take a TPlaneConnectPrimitiveType and return the value for that type.
        /// </summary>
        TPlaneConnectStyle GetState_PlaneConnectStyleByType(TPlaneConnectPrimitiveType argValue);


        int GetState_ReliefExpansionByType(TPlaneConnectPrimitiveType argValue);


        int GetState_ReliefConductorWidthByType(TPlaneConnectPrimitiveType argValue);


        int GetState_ReliefEntriesByType(TPlaneConnectPrimitiveType argValue);


        int GetState_ReliefAirGapByType(TPlaneConnectPrimitiveType argValue);


        /// <summary>
        /// The ByType setters take the primitive type first and the value second. Swapping the
        /// arguments would not compile for the int setters only if the enum and int types differ,
        /// so keep the order as declared.
        /// </summary>
        void SetState_PlaneConnectStyleByType(TPlaneConnectPrimitiveType argPrimitiveType, TPlaneConnectStyle argValue);

        void SetState_ReliefExpansionByType(TPlaneConnectPrimitiveType argPrimitiveType, int argValue);

        void SetState_ReliefConductorWidthByType(TPlaneConnectPrimitiveType argPrimitiveType, int argValue);

        void SetState_ReliefEntriesByType(TPlaneConnectPrimitiveType argPrimitiveType, int argValue);

        void SetState_ReliefAirGapByType(TPlaneConnectPrimitiveType argPrimitiveType, int argValue);

    }
}
