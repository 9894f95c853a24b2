/*
 * Declares the COM interface through which managed code calls a native unconnected-pin rule
 * object; the interface holds no logic of its own. The runtime maps each method to a native vtable
 * slot by its position in the declaration, so the order of members here must match the native
 * layout exactly. The MarshalAs attributes fix how each value crosses the boundary: one-byte
 * booleans, interface pointers wrapped as runtime callable wrappers, and a caller-owned
 * wide-character buffer for the parameter exports. Members are redeclared instead of inherited
 * because of how .NET lays out IUnknown-based interfaces.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB {
    /// <summary>
    /// The Guid is the interface identifier passed to QueryInterface when the native object is cast
    /// to this type. InterfaceIsIUnknown means there is no IDispatch late binding, and the first
    /// declared method takes the slot right after the three IUnknown methods.
    /// </summary>
    [ComVisible(true), Guid("E01B337F-4308-4D1A-82EE-86664290EB37"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_UnConnectedPinRule : IPCB_Rule, IPCB_Primitive {
        /// <summary>
        /// The returned native interface pointer is wrapped in a runtime callable wrapper, and a
        /// null pointer comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// TObjectId is returned by value, so its managed layout must match the native type for
        /// this slot to read correctly.
        /// </summary>
        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals the result as a single byte where any nonzero value is true.
        /// COM interop would otherwise expect a two-byte VARIANT_BOOL, and the sizes would not
        /// match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// The same one-byte rule applies to boolean arguments, so every setter in this interface
        /// sends exactly one byte.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1), In] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1), In] bool argb);

        /// <summary>
        /// argIndex is passed straight through as a 32-bit int; no range check is done on the
        /// managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1), In] bool argValue);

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
        /// SetState_Board sits between GetState_IsElectricalPrim and SetState_Layer because slots
        /// follow the native order, not getter and setter pairs. GetState_IsElectricalPrim has no
        /// matching setter in this interface.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface), In] IPCB_Board argBoard);

        void SetState_Layer([In] TV6_Layer argLayer);

        /// <summary>
        /// With no MarshalAs attribute, a string return in a COM interface is a BSTR. The marshaler
        /// copies it into a managed string and frees the native one, and a null BSTR arrives as
        /// null.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// The string is sent as a BSTR that the marshaler allocates for the call and frees after
        /// it.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// Index values are unsigned 16-bit, so only 0 through 65535 can be passed or returned.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index([In] ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex([In] int argValue);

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
        /// The address comes back as a raw IntPtr, not as a wrapped interface, so the runtime does
        /// not manage its lifetime.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// Basic.TCoordRect is returned by value as a struct; the three bounding-rectangle members
        /// each have their own slot.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The file-format version is passed by value as an enum; only the native side decides the
        /// result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable([In] TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// Coordinates are plain 32-bit ints with no managed overflow check, for both the relative
        /// and absolute move.
        /// </summary>
        void MoveByXY([In] int argX, [In] int argY);

        void MoveToXY([In] int argX, [In] int argY);

        void RotateBy([In] double argngle);

        /// <summary>
        /// argxis and argMirrOp are passed by value in that order; the same signature repeats for
        /// Mirror in the next slot.
        /// </summary>
        void FlipXY([In] int argxis, [In] TMirrorOperation argMirrOp);

        void Mirror([In] int argxis, [In] TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// The StringBuilder is marshaled as an in/out wide-character buffer sized from its
        /// Capacity. The native side writes into it, and the text up to the first null is copied
        /// back. The caller must set a large enough Capacity first, because the callee cannot grow
        /// the buffer.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr), In, Out] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The result is typed as IPCB_Primitive, not as this interface, so a cast triggers a
        /// QueryInterface on the wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments go in the order shown. The colour is an unsigned 32-bit value and
        /// the floats are single precision, so swapping any of them changes what the native code
        /// reads.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1), In] bool argEnable, [In] uint argColor, [In] float argOpacity, [In] int argz, [In] int argHeight, [In] float argsx, [In] float argsy, [In] float argSZ);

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

        /// <summary>
        /// Unlike the setters above, these omit [In]. By-value parameters are in-only anyway, and
        /// the string setters below still marshal as BSTR.
        /// </summary>
        void SetState_RuleKind(TRuleKind argValue);

        void SetState_NetScope(TNetScope argValue);

        void SetState_LayerKind(TRuleLayerKind argValue);

        void SetState_Comment(string argValue);

        void SetState_Name(string argValue);

        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1), In] bool argValue);

        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1), In] bool argValue);

        /// <summary>
        /// Priority is returned as an unsigned 16-bit value.
        /// </summary>
        ushort Priority();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid([In] TScopeKind argScopeKind);

        /// <summary>
        /// The argument is sent as an interface pointer. A managed implementation gets a COM
        /// callable wrapper, and null is sent as a null pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

        /// <summary>
        /// Both primitives go as separate interface pointers in the order given, so swapping them
        /// changes which one the native side treats as first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP);

        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();

        string GetState_ShortDescriptorString();

        string GetState_ScopeDescriptorString();

        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface), In] IPCB_Violation argV);

        /// <summary>
        /// COM vtables have no overloading, so the two ActualCheck members are separate slots. C#
        /// picks between them by argument count, and this one returns a wrapped IPCB_Violation or
        /// null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2);

        /// <summary>
        /// This overload returns a one-byte boolean and takes the rt_basic.IInterfaceList wrapper
        /// as a third interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface), In] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface), In] rt_basic.IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// This is a slot separate from Export_ToParameters above, with the same caller-sized
        /// buffer rules.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr), In, Out] StringBuilder argParams);

        /// <summary>
        /// This is the last slot, so any new native method must be declared after it.
        /// </summary>
        string GetWhatsThisHelpString();
    }
}
