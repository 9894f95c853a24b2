/*
 * Gives managed code a COM view of a native max-slope falling-edge rule object, so callers can
 * read and change its primitive state, its rule scope and its slope limit through one interface
 * pointer. Each call goes straight through the object's vtable, and the marshalling attributes on
 * each member set how booleans, strings, interfaces and string buffers cross the boundary. Members
 * run in three groups: shared primitive state, then shared rule state, then this rule's own
 * MaxSlope pair. That declaration order is the slot order the native object has to match.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identity used when a native object is queried for this interface.
    /// InterfaceIsIUnknown gives a plain vtable that follows IUnknown's three methods and has no
    /// IDispatch, so each method's slot is its position in this list. .NET interop does not place
    /// members inherited from IPCB_Rule or IPCB_Primitive into a derived interface's vtable, which
    /// is why they are declared again here in base order. Adding, removing or reordering any member
    /// shifts every later slot and makes calls land on the wrong native method.
    /// </summary>
    [Guid("419F0CB2-AE29-4E9C-A677-846DA345B6B0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_RuleMaxSlopeFallingEdge : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// The returned interface pointer comes back wrapped in a runtime callable wrapper, and a
        /// null native pointer arrives as null; the same holds for every interface-typed return
        /// below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte. Without it, COM interop would use the
        /// two-byte VARIANT_BOOL convention and misread the native value. Every bool return and
        /// argument in this interface carries the same attribute for the same reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// The setter takes the same one-byte bool that the getter above returns, and it fills the
        /// slot directly after its getter.
        /// </summary>
        void SetState_Selected(
            [MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute(
            [MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// Both the selection-memory getter and its setter take a 32-bit index first; the setter
        /// adds the one-byte value after it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// The board must be a COM object, or a managed object that can be exposed as one, because
        /// the marshaller passes it on as a raw interface pointer.
        /// </summary>
        void SetState_Board(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// A string return with no attribute uses the COM default, BSTR: the marshaller copies the
        /// native string into a managed string and then frees the BSTR. The string getters that
        /// follow use the same conversion.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// An [In] string is copied to the native side only, so any change the callee makes to it
        /// is never copied back.
        /// </summary>
        void SetState_UniqueID(
            [In] string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so only 0 to 65535 can be read or written,
        /// whereas UnionIndex below is a signed 32-bit int.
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

        /// <summary>
        /// The Net, Component, Polygon, Coordinate and Dimension getters each return an interface
        /// pointer, and the setters after them pass one in, all with the same wrapping rules as
        /// GetState_Board.
        /// </summary>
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

        void SetState_Net(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// IntPtr is handed over unchanged, with no wrapper and no reference counting, so the
        /// managed side does not keep the address alive.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// TCoordRect is a struct from Basic and is returned by value, so its managed layout has to
        /// match the native one field for field.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The file format version goes across as the enum's underlying value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(
            TAdvPCBFileFormatVersion argVer);

        void MoveByXY(
            int argX,
            int argY);

        void MoveToXY(
            int argX,
            int argY);

        void RotateBy(
            double argngle);

        void FlipXY(
            int argxis,
            TMirrorOperation argMirrOp);

        void Mirror(
            int argxis,
            TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// A StringBuilder marshalled as LPWStr becomes a wide-character buffer sized from the
        /// builder's capacity, and what the callee writes is copied back into the builder. Set the
        /// capacity large enough before the call.
        /// </summary>
        void Export_ToParameters(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        /// <summary>
        /// The V7 layer accessors use Basic.TV7_Layer, while SetState_Layer and GetState_Layer
        /// above use TV6_Layer; each pair takes its own enum type.
        /// </summary>
        void SetState_V7Layer(
            Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy comes back as an IPCB_Primitive interface, not as this interface, so the caller
        /// has to cast or query to reach the rule members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments are pushed in this order: a one-byte bool, a 32-bit unsigned colour
        /// passed bit-for-bit, three 32-bit floats split around two ints as declared. Reordering
        /// them would feed the wrong values to the native method.
        /// </summary>
        void SetState_Preview(
            [MarshalAs(UnmanagedType.I1)] bool argEnable,
            uint argColor,
            float argOpacity,
            int argz,
            int argHeight,
            float argsx,
            float argsy,
            float argSZ);

        /// <summary>
        /// The members from here to GetWhatsThisHelpString repeat IPCB_Rule's slots, in its order,
        /// directly after the primitive block.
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

        void SetState_Scope1Expression(
            [In] string argValue);

        void SetState_Scope2Expression(
            [In] string argValue);

        void SetState_RuleKind(TRuleKind argValue);

        void SetState_NetScope(TNetScope argValue);

        void SetState_LayerKind(TRuleLayerKind argValue);

        /// <summary>
        /// Comment and Name take strings with no attribute, so they use the default string
        /// marshalling for COM calls.
        /// </summary>
        void SetState_Comment(
            string argValue);

        void SetState_Name(
            string argValue);

        void SetState_DRCEnabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DefinedByLogicalDocument(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The priority is read as an unsigned 16-bit value, and this interface has no setter for
        /// it.
        /// </summary>
        ushort Priority();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(
            TScopeKind argScopeKind);

        /// <summary>
        /// Both scope tests take one primitive as an interface pointer and return a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        /// <summary>
        /// The two primitives are passed in order as argP1 and argP2, and CheckBinaryScope below
        /// takes them the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();

        string GetState_ShortDescriptorString();

        string GetState_ScopeDescriptorString();

        string GetState_ViolationDescriptorString(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// ActualCheck is declared twice, so it holds two consecutive vtable slots. C# overload
        /// resolution picks the slot by argument count: two primitives reach this one, which
        /// returns an IPCB_Violation or null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        /// <summary>
        /// The second ActualCheck slot takes a third argument, an rt_basic.IInterfaceList passed as
        /// an interface pointer, and reports its outcome as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
            [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// This buffer follows the same LPWStr StringBuilder rules as Export_ToParameters, so it
        /// too needs its capacity set before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        string GetWhatsThisHelpString();

        /// <summary>
        /// MaxSlope is the only state specific to this rule, and it sits in the last two slots,
        /// after every repeated base member. The value crosses as an eight-byte double in both
        /// directions; no unit or range is set here.
        /// </summary>
        double GetState_MaxSlope();

        void SetState_MaxSlope(
            double argValue);
    }
}
