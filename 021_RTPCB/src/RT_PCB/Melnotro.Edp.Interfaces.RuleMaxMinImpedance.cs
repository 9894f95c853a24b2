/*
 * Declares the COM contract for a rule object that holds a minimum and a maximum as doubles, next
 * to the flags, references, geometry and rule-scope calls it shares with other primitives and
 * rules. The interface keeps no state of its own: each getter and setter is a single call across
 * the COM boundary. Because it is an IUnknown-based interface with a fixed GUID, a caller reaches
 * it by casting a COM object, which performs a QueryInterface for that GUID, and each call then
 * goes through the vtable slot matching the member's position. Flags cross as single bytes, object
 * references as interface pointers, and strings as BSTRs.
 */
namespace RT_PCB {
    // Summary:
    //     Provides some common primitive properties...
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("3D7EB58B-CCDB-4C55-9210-FFFFDBCE0227")]
    public interface IPCB_RuleMaxMinImpedance : IPCB_Rule, IPCB_Primitive {

        #region Primitive State
        /// <summary>
        /// Member order here is the vtable layout of an IUnknown-based interface. The first
        /// declared method takes the slot after QueryInterface, AddRef and Release, and each later
        /// member takes the next slot. Inserting, removing or reordering any member, in any region,
        /// shifts every later slot, so calls land on the wrong method. COM interop does not place
        /// inherited .NET interface members into this vtable, so every slot exposed under this GUID
        /// has to be declared in this interface, in order.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// No member carries PreserveSig. Each slot therefore returns an HRESULT at the binary
        /// level, and the managed return value is a trailing out parameter. A failing HRESULT
        /// surfaces as an exception thrown from the call, not as a returned value.
        /// </summary>
        TObjectId GetState_ObjectID();
        /// <summary>
        /// TV6_Layer, TObjectId and the other T-prefixed types use default marshalling. Their
        /// managed size must match what the other side expects, so changing an underlying type
        /// changes the binary signature of every slot that uses it.
        /// </summary>
        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 makes the bool a one-byte value, zero for false and nonzero for true,
        /// instead of the two-byte VARIANT_BOOL that COM interface methods use by default. Dropping
        /// the attribute from any flag getter or setter changes the width the other side reads or
        /// writes.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// Setter parameters carry the same I1 marshalling as the matching getter's return value,
        /// so both directions of a flag use the same one-byte width.
        /// </summary>
        void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        /// <summary>
        /// This flag is indexed. argIndex is passed as a plain 32-bit int, and this declaration
        /// puts no bound on it, so any range check belongs to the implementing side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// The index comes before the value, so the two arguments reach the other side in that
        /// order.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();

        /// <summary>
        /// Enabled, Enabled_Direct and the five Enabled_v variants below are separate slots with
        /// separate getters and setters. Nothing in this declaration links their values to one
        /// another.
        /// </summary>
        void SetState_Enabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Unlike the flag pairs above, this flag has no matching setter declared.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// The board is passed as an interface pointer, using the same marshalling as
        /// GetState_Board's return value. A null reference crosses as a null pointer.
        /// </summary>
        void SetState_Board([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Strings without MarshalAs use the COM default, a BSTR. The marshaller copies returned
        /// text into a managed string and frees the native copy, so callers have nothing to
        /// release.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] limits marshalling to the caller-to-callee direction, which is already the default
        /// for a string. SetState_Comment and SetState_Name omit it and marshal the same way.
        /// </summary>
        void SetState_UniqueID([System.Runtime.InteropServices.In] string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value covering 0 to 65535. An int larger than that needs
        /// an explicit cast, and in an unchecked context that cast wraps, so 65536 becomes 0.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        /// <summary>
        /// UnionIndex, unlike Index, is a signed 32-bit int, so the two cannot be used
        /// interchangeably without conversion.
        /// </summary>
        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// These getters return an enum and plain 32-bit ints with no marshalling attributes. None
        /// of them has a setter in this interface, and the declaration fixes no unit or range for
        /// the values.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        int GetState_ReliefConductorWidth();

        int GetState_ReliefEntries();

        int GetState_ReliefAirGap();

        int GetState_PasteMaskExpansion();

        int GetState_SolderMaskExpansion();

        int GetState_PowerPlaneClearance();

        int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Each object getter returns an interface pointer wrapped for managed use. A null native
        /// pointer arrives as null, so callers should test the result before dereferencing it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Net GetState_Net();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Component GetState_Component();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();

        /// <summary>
        /// TViewableObjectID travels by default marshalling, the same as TObjectId above. The two
        /// are distinct slots with distinct types.
        /// </summary>
        TViewableObjectID GetState_ViewableObjectID();

        /// <summary>
        /// Each reference setter passes its argument as an interface pointer, mirroring the getter
        /// marshalling above. Null crosses as a null pointer.
        /// </summary>
        void SetState_Net([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);
        #endregion

        #region Primitive Methods
        /// <summary>
        /// The result is a raw pointer-sized value. The marshaller does no reference counting or
        /// lifetime tracking on it.
        /// </summary>
        System.IntPtr I_ObjectAddress();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror have identical parameter lists, an int followed by a TMirrorOperation,
        /// and sit in adjacent slots. Only slot position tells them apart at the binary level, so
        /// their order must stay fixed.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        /// <summary>
        /// BeginModify, EndModify and CancelModify are parameterless and occupy consecutive slots.
        /// This declaration enforces no pairing between them, so any required call order has to be
        /// kept by callers.
        /// </summary>
        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// A StringBuilder marshalled as LPWStr is passed as a null-terminated UTF-16 buffer that
        /// the callee may write into, and the text is copied back into the builder after the call.
        /// The buffer size comes from the builder's Capacity, so the caller must reserve enough
        /// room before calling.
        /// </summary>
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy comes back typed only as IPCB_Primitive. Reaching the rule members requires a
        /// cast, which performs a QueryInterface for this GUID and throws InvalidCastException when
        /// the object does not support it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Eight arguments pass in this order: a one-byte flag, an unsigned 32-bit value, a float,
        /// two ints, and three floats. Several neighbouring arguments share a type, so a swapped
        /// pair such as argsx and argsy still compiles.
        /// </summary>
        void SetState_Preview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        string GetState_Scope1Expression();

        string GetState_Scope2Expression();

        /// <summary>
        /// TRuleKind, TNetScope and TRuleLayerKind use default marshalling like the other
        /// T-prefixed types. Each has a setter further down, declared in the same order as these
        /// getters.
        /// </summary>
        TRuleKind GetState_RuleKind();

        TNetScope GetState_NetScope();

        TRuleLayerKind GetState_LayerKind();

        string GetState_Comment();

        string GetState_Name();

        /// <summary>
        /// These two rule flags use the same one-byte I1 marshalling as the primitive flags. Their
        /// setters sit after all the rule getters, not beside them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCEnabled();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();

        /// <summary>
        /// The two scope expressions go across as BSTRs. This declaration does not parse or
        /// validate them; it only carries the text.
        /// </summary>
        void SetState_Scope1Expression([System.Runtime.InteropServices.In] string argValue);

        void SetState_Scope2Expression([System.Runtime.InteropServices.In] string argValue);

        void SetState_RuleKind(TRuleKind argValue);

        void SetState_NetScope(TNetScope argValue);

        void SetState_LayerKind(TRuleLayerKind argValue);

        void SetState_Comment(string argValue);

        void SetState_Name(string argValue);

        void SetState_DRCEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_DefinedByLogicalDocument([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Priority returns an unsigned 16-bit value, so 0 is the smallest value it can report.
        /// </summary>
        ushort Priority();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);

        /// <summary>
        /// The primitive is passed as an interface pointer, and the answer comes back as a one-byte
        /// flag. A null reference crosses as a null pointer; what the implementation does with it
        /// is not fixed by this declaration.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);

        /// <summary>
        /// NetScopeMatches, CheckBinaryScope and both ActualCheck forms take two primitives, in
        /// argP1, argP2 order. CheckUnaryScope takes one.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);

        /// <summary>
        /// Like the other int getters, the collision expansion has no setter and no unit or range
        /// in this declaration.
        /// </summary>
        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();

        string GetState_ShortDescriptorString();

        string GetState_ScopeDescriptorString();

        /// <summary>
        /// The violation is passed in as an interface pointer, and the descriptor comes back as a
        /// BSTR copied into a managed string.
        /// </summary>
        string GetState_ViolationDescriptorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// ActualCheck is overloaded: this form returns a violation object, and the next takes an
        /// rt_basic.IInterfaceList and returns a flag. C# picks the overload by argument count. At
        /// the binary level, though, they are two slots in declaration order, so their order must
        /// not change.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);

        /// <summary>
        /// The list goes across as an interface pointer, and the result is a one-byte flag. The
        /// declaration only fixes these types, not how the list is used.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// This export uses the same LPWStr StringBuilder marshalling as Export_ToParameters, so
        /// the caller must again set Capacity before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        string GetWhatsThisHelpString();
        #endregion

        /// <summary>
        /// The minimum and maximum are plain doubles in the last four slots, after every shared
        /// member. Their positions hold only while every member above keeps its count and order.
        /// This declaration imposes no ordering between the two values, so any check that the
        /// minimum does not exceed the maximum is left to the caller or the implementation.
        /// </summary>
        double GetState_Minimum();
        
        double GetState_Maximum();

        /// <summary>
        /// Both setters follow both getters instead of alternating with them, and their slot
        /// numbers follow this order.
        /// </summary>
        void SetState_Minimum(double argValue);

        void SetState_Maximum(double argValue);
    }
}
