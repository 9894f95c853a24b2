/*
 * Declares how .NET code calls a native COM object that is both a board primitive and a rule, and
 * that also holds a set of permitted layers. Each call goes through the object's vtable in the
 * order the members are written, so a member's position is its slot. The members fall into three
 * runs: primitive state, geometry and editing first, then rule scope, settings and checks, then
 * the layer set last. Booleans cross the boundary as single bytes and object references as COM
 * interface pointers, so each call's stack layout matches the native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID used in QueryInterface when a native object is cast to this
    /// type, so it must match the native interface exactly; InterfaceIsIUnknown binds calls early
    /// through the vtable, with no IDispatch lookup by name.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3A0D80F0-0EB7-48D3-94A3-D4FD7DF6653C")]
    public interface IPCB_PermittedLayersRule : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// Slots begin here, after IUnknown's three; .NET adds no slots from IPCB_Rule or
        /// IPCB_Primitive to this interface's vtable, so their members are declared again below,
        /// and inserting, removing or moving any line shifts every later slot and sends calls to
        /// the wrong native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();
        RT_PCB.TObjectId GetState_ObjectID();
        RT_PCB.TV6_Layer GetState_Layer();
        /// <summary>
        /// Without I1 the marshaler treats System.Boolean as a four-byte Win32 BOOL, while these
        /// members use one byte; every bool return and argument in this interface carries the same
        /// attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] System.Boolean argb);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] System.Boolean argb);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InSelectionMemory(System.Int32 argIndex);
        void SetState_InSelectionMemory(System.Int32 argIndex, [MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled();
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_Direct();
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_vNet();
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Used();
        void SetState_Used([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_DRCError();
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_MiscFlag1();
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_MiscFlag2();
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_MiscFlag3();
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_EnableDraw();
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_Moveable();
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_UserRouted();
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_TearDrop();
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsTenting();
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsTenting_Top();
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsKeepout();
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_PolygonOutline();
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InBoard();
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InPolygon();
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InComponent();
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InNet();
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InCoordinate();
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_InDimension();
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_DrawAsPreview();
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_IsElectricalPrim();
        /// <summary>
        /// The board goes across as a COM interface pointer, and null is sent as a null pointer.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void SetState_Layer(RT_PCB.TV6_Layer argLayer);
        /// <summary>
        /// Strings with no MarshalAs use the default COM marshaling, a BSTR, which the marshaler
        /// copies into a managed string and then frees.
        /// </summary>
        System.String GetState_ObjectIDString();
        System.String GetState_Identifier();
        System.String GetState_DescriptorString();
        System.String GetState_DetailString();
        System.String GetState_UniqueId();
        System.String GetState_Handle();
        /// <summary>
        /// [In] marks the string as input only, so nothing is copied back to the caller.
        /// </summary>
        void SetState_UniqueID([In] System.String argValue);
        System.UInt16 GetState_Index();
        void SetState_Index(System.UInt16 argIndex);
        System.Int32 GetState_UnionIndex();
        void SetState_UnionIndex(System.Int32 argValue);
        /// <summary>
        /// Plane and mask settings come back as a raw enum or Int32 values; nothing here converts
        /// their units.
        /// </summary>
        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        System.Int32 GetState_ReliefConductorWidth();
        System.Int32 GetState_ReliefEntries();
        System.Int32 GetState_ReliefAirGap();
        System.Int32 GetState_PasteMaskExpansion();
        System.Int32 GetState_SolderMaskExpansion();
        System.Int32 GetState_PowerPlaneClearance();
        System.Int32 GetState_PowerPlaneReliefExpansion();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Polygon GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Coordinate GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();
        RT_PCB.TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
        /// <summary>
        /// The object's address comes back as a bare IntPtr with no reference count, so it only
        /// means something while this interface keeps the object alive.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        /// <summary>
        /// TCoordRect is returned by value as a copy, so changing it does not change the primitive.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Move, rotate, flip and mirror take raw Int32 coordinates and a Double angle, passed
        /// through unchanged.
        /// </summary>
        void MoveByXY(System.Int32 argX, System.Int32 argY);
        void MoveToXY(System.Int32 argX, System.Int32 argY);
        void RotateBy(System.Double argngle);
        void FlipXY(System.Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
        void Mirror(System.Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshaled as LPWStr gives the callee a wide-character buffer sized by
        /// the builder's Capacity, so Capacity must be set high enough before the call; the text is
        /// read back up to the first null character.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        System.Int32 RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate();
        /// <summary>
        /// Each argument keeps its declared width: argColor as an unsigned 32-bit value,
        /// argOpacity, argsx, argsy and argSZ as four-byte Single values, and argz and argHeight as
        /// Int32, and changing one type would misplace every later argument.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] System.Boolean argEnable, System.UInt32 argColor, System.Single argOpacity, System.Int32 argz, System.Int32 argHeight, System.Single argsx, System.Single argsy, System.Single argSZ);
        /// <summary>
        /// Scope expressions, rule settings and checks follow SetState_Preview, still in native
        /// slot order.
        /// </summary>
        System.String GetState_Scope1Expression();
        System.String GetState_Scope2Expression();
        RT_PCB.TRuleKind GetState_RuleKind();
        RT_PCB.TNetScope GetState_NetScope();
        RT_PCB.TRuleLayerKind GetState_LayerKind();
        System.String GetState_Comment();
        System.String GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_DRCEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_DefinedByLogicalDocument();
        void SetState_Scope1Expression([In] System.String argValue);
        void SetState_Scope2Expression([In] System.String argValue);
        void SetState_RuleKind(RT_PCB.TRuleKind argValue);
        void SetState_NetScope(RT_PCB.TNetScope argValue);
        void SetState_LayerKind(RT_PCB.TRuleLayerKind argValue);
        void SetState_Comment(System.String argValue);
        void SetState_Name(System.String argValue);
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        /// <summary>
        /// Priority comes back as an unsigned 16-bit number.
        /// </summary>
        System.UInt16 Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean ScopeKindIsValid(RT_PCB.TScopeKind argScopeKind);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean Scope1Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean Scope2Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean NetScopeMatches([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        System.Int32 GetState_CollisionExpansion();
        System.String GetState_DataSummaryString();
        System.String GetState_ShortDescriptorString();
        System.String GetState_ScopeDescriptorString();
        System.String GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
        /// <summary>
        /// ActualCheck is declared twice with different parameter lists; each overload is its own
        /// vtable slot, the compiler picks one by its arguments, and the two must keep this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean IsUnary();
        /// <summary>
        /// The suffix keeps this member apart from Export_ToParameters above, which has the same
        /// parameter list; C# cannot declare two methods with one signature, yet each needs its own
        /// slot.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        System.String GetWhatsThisHelpString();
        /// <summary>
        /// The last two slots belong to this interface itself; the layer set comes back as a struct
        /// copy, so any edit has to be written back with SetState_PermittedLayers.
        /// </summary>
        RT_PCB.TV6_LayerSet GetState_PermittedLayers();
        /// <summary>
        /// The set is passed by reference to avoid copying the struct; [In] means any change the
        /// callee makes is not copied back into argValue.
        /// </summary>
        void SetState_PermittedLayers([In] ref RT_PCB.TV6_LayerSet argValue);
    }
}
