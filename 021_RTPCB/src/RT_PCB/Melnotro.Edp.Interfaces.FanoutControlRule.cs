/*
 * Declares the managed side of a native COM interface so .NET code can call a rule object
 * implemented outside the runtime. The members fall into three runs in declaration order:
 * primitive state, geometry and editing calls, then rule scope and checking calls, then fanout
 * getters and setters at the end. Nothing here holds state; each call goes straight to the native
 * object, and the marshaling attributes decide how booleans, interface pointers and strings cross
 * that boundary. Calls are bound by vtable position, so member order is the contract, and
 * inserting, removing or reordering a member sends every later call to the wrong native method.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    using Basic;

    /// <summary>
    /// InterfaceIsIUnknown lays the methods out right after the three IUnknown slots, with no
    /// IDispatch, so callers cannot bind late by name. The Guid is the IID requested when a COM
    /// object is cast to this type, and the cast fails if the native object does not answer to it.
    /// Interop does not place inherited interface members in this interface's vtable, so every slot
    /// it needs must be declared here, even members that also appear on IPCB_Rule or
    /// IPCB_Primitive.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9586B81E-E026-4DF0-975A-EC649EF8A218")]
    public interface IPCB_FanoutControlRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// UnmanagedType.Interface passes a COM interface pointer, which the runtime wraps in a
        /// runtime-callable wrapper. A null native pointer comes back as null, so callers must
        /// check it before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 marshals the bool as a single byte. Without it the runtime would use a four-byte
        /// Win32 BOOL, which does not match this one-byte layout. Every bool return and parameter
        /// in this interface uses I1 for the same reason, and new members must do the same.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex is passed through to the native side unchanged, and no range is checked on the
        /// managed side.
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

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// SetState_Board and SetState_Layer sit here instead of beside their getters because this
        /// is where they fall in the native slot order. Moving them next to their getters would
        /// shift every slot after this one.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Without a MarshalAs attribute, a string return on a COM interface is marshaled as a
        /// BSTR. The runtime copies it into a managed string and frees the native copy.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] copies the string only toward the native side, so any change the callee makes to
        /// its buffer is not seen here.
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
        /// The raw address comes back as a plain IntPtr. It is not reference-counted or tracked, so
        /// it stays valid only while the native object stays alive.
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
        /// The result depends on the format version passed in, so the same primitive can give
        /// different answers for different versions.
        /// </summary>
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
        /// A StringBuilder marshaled as LPWStr becomes a writable wide-char buffer whose size is
        /// its current capacity. The callee writes into it and the runtime copies back up to the
        /// first null. Set the capacity large enough before the call, because the callee cannot
        /// grow the buffer.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        /// <summary>
        /// Member names matter only to managed callers, since the native side binds by slot.
        /// Renaming a member changes nothing at runtime, but reordering members does.
        /// </summary>
        int RequiredParamterSpace();

        void SetState_V7Layer(TV7_Layer argL);

        TV7_Layer GetState_V7Layer();

        TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The returned primitive is a separate interface pointer with its own wrapper. Releasing
        /// or changing it does not affect the object this call was made on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// All eight arguments are passed by value in this order. Their count and types must match
        /// the native signature exactly, or the stack the native method reads will be misaligned.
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
        /// A string parameter with no direction attribute defaults to [In], so these two setters
        /// marshal the same way as SetState_Scope1Expression.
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
        /// COM has no overloading, so the two ActualCheck members are separate vtable slots, bound
        /// in declaration order. The C# compiler picks between them by argument count: this form
        /// returns a violation object, and the next one returns a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        /// <summary>
        /// The violation list is passed in as a COM interface pointer owned by the caller. The
        /// native side can add entries to it, and the caller reads them after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// A second export slot with the same buffer rules as Export_ToParameters: the caller must
        /// set the StringBuilder's capacity before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        string GetWhatsThisHelpString();

        /// <summary>
        /// The fanout members come after every rule and primitive slot. Members the native
        /// interface gains may only be appended after SetState_ViaGrid.
        /// </summary>
        TFanoutStyle GetState_FanoutStyle();

        TFanoutDirection GetState_FanoutDirection();

        TBGAFanoutDirection GetState_BGAFanoutDirection();

        TBGAFanoutViaMode GetState_BGAFanoutViaMode();

        /// <summary>
        /// ViaGrid travels as a plain int in both directions, with no conversion or range check on
        /// the managed side.
        /// </summary>
        int GetState_ViaGrid();

        void SetState_FanoutStyle(TFanoutStyle argValue);

        void SetState_FanoutDirection(TFanoutDirection argValue);

        void SetState_BGAFanoutDirection(TBGAFanoutDirection argValue);

        void SetState_BGAFanoutViaMode(TBGAFanoutViaMode argValue);

        void SetState_ViaGrid(int argValue);
    }
}
