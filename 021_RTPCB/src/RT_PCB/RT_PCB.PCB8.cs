/*
 * Declares a COM interface, called through IUnknown, for a polygon connect-style rule object
 * implemented in native code. In .NET, an IUnknown-based interop interface does not pick up the
 * methods of the interfaces it inherits. So this interface restates the primitive members and then
 * the rule members before adding its own, and the order of declaration fixes each method's vtable
 * slot. Most members are get/set pairs over the object's state, plus geometry, modification and
 * scope-checking calls. The connect-style section near the end adds per-type variants that take a
 * TPolygonConnectPrimitiveType as an extra argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identifier the runtime asks the native object for, so it must
    /// match the identifier the native side answers to. InterfaceIsIUnknown means calls go straight
    /// through the vtable by position, with no IDispatch lookup by name, so a managed method name
    /// has no effect on which native method runs.
    /// </summary>
    [Guid("2FE4A039-9579-4FD8-A64C-2034B51D64F5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PolygonConnectStyleRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// MarshalAs Interface takes the returned native interface pointer and wraps it in a
        /// runtime-callable wrapper typed as IPCB_Board. The other interface-typed returns and
        /// arguments below are marshaled the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals the bool as a single byte. Without it, the marshaler defaults to a four-byte
        /// Win32 BOOL and would read or write the wrong width. The bool returns and arguments that
        /// follow carry the same attribute for that reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The selection-memory flag is addressed by an integer index that is passed straight
        /// through to native code; nothing on this side checks its range.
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
        /// This getter has no setter next to it, unlike the flags above, and SetState_Board follows
        /// directly after it. Slots come from position alone, so gaps in the get/set pairing must
        /// be kept exactly as declared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// SetState_Board sits far from GetState_Board at the top of the interface. Moving it next
        /// to its getter would shift every later slot, and every later call would then reach the
        /// wrong native method.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// String returns without a MarshalAs attribute use the COM-interface default, BSTR. The
        /// marshaler turns the BSTR into a managed string.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// In marks the string as passed only into the native call, so nothing is marshaled back to
        /// the caller.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        /// <summary>
        /// These primitive-level relief getters occupy their own slots. They are separate from the
        /// rule's own ReliefConductorWidth, ReliefEntries and ReliefAirGap getters further down.
        /// Because C# cannot declare two members with the same name and parameters in one
        /// interface, the later getters carry the interface-name suffix.
        /// </summary>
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
        /// Returns a native address as a bare IntPtr. The marshaler does not wrap it, count
        /// references or release it.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// TCoordRect comes back by value as a struct, so the caller gets its own copy of the
        /// rectangle, not a reference into the native object.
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
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// Rotation takes a double, while the move calls take integer coordinates.
        /// </summary>
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshaled as LPWStr is passed as a caller-allocated wide-character
        /// buffer sized to the builder's capacity. The native side writes into that buffer, so the
        /// capacity must be large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        /// <summary>
        /// The rule members begin here. Like the primitive members above, they are restated from
        /// IPCB_Rule in slot order, because the base interface's methods are not inherited into
        /// this vtable.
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
        /// <summary>
        /// Scope1Includes and Scope2Includes each test one primitive. NetScopeMatches and
        /// CheckBinaryScope take a pair of primitives, and CheckUnaryScope takes a single one. Each
        /// returns a one-byte bool.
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
        /// ActualCheck is declared twice. C# allows this because the parameter lists differ, and
        /// each overload still takes its own vtable slot in order. This first form returns the
        /// violation as an interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// The second ActualCheck form passes an rt_basic.IInterfaceList for the native side to use
        /// and returns a one-byte bool. Swapping its position with the overload above would swap
        /// which native method each call reaches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// This has the same signature as Export_ToParameters above, so it needs a distinct managed
        /// name to compile. Only its position decides which native method it calls, and the same
        /// StringBuilder sizing applies.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        string GetWhatsThisHelpString();
        // ReadWrite property ConnectStyle [R:TPlaneConnectStyle(Enum) W:TPlaneConnectStyle(Enum)]
        TPlaneConnectStyle GetState_ConnectStyle();
        // ReadWrite property ReliefConductorWidth [R:Integer W:Integer]
        int GetState_ReliefConductorWidth_IPCB_PolygonConnectStyleRule();
        // ReadWrite property ReliefEntries [R:Integer W:Integer]
        int GetState_ReliefEntries_IPCB_PolygonConnectStyleRule();
        // ReadWrite property PolygonReliefAngle [R:TPolygonReliefAngle(Enum) W:TPolygonReliefAngle(Enum)]
        TPolygonReliefAngle GetState_PolygonReliefAngle();
        /// <summary>
        /// These setters come after four getters instead of next to them. Their slots follow this
        /// exact order, and regrouping them into get/set pairs would call the wrong native methods.
        /// </summary>
        void SetState_ConnectStyle(TPlaneConnectStyle argValue);
        /// <summary>
        /// Sets the rule's own relief conductor width, read back through
        /// GetState_ReliefConductorWidth_IPCB_PolygonConnectStyleRule. The primitive-level
        /// GetState_ReliefConductorWidth higher up is a different slot.
        /// </summary>
        void SetState_ReliefConductorWidth(int argValue);
        void SetState_ReliefEntries(int argValue);
        void SetState_PolygonReliefAngle(TPolygonReliefAngle argValue);
        // ReadWrite property ReliefAirGap [R:Integer W:Integer]
        int GetState_ReliefAirGap_IPCB_PolygonConnectStyleRule();
        /// <summary>
        /// The ReliefAirGap setter follows its suffixed getter directly. This differs from the
        /// grouped setters above but must also stay in place for slot order.
        /// </summary>
        void SetState_ReliefAirGap(int argValue);
        // ReadOnly property SamePadAndViaParams [R:Boolean]
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SamePadAndViaParams();
        // Function ConnectStyleByType [R:TPlaneConnectStyle]
        TPlaneConnectStyle GetState_ConnectStyleByType(TPolygonConnectPrimitiveType argPrimitiveType);
        // Function ReliefConductorWidthByType [R:Integer]
        int GetState_ReliefConductorWidthByType(TPolygonConnectPrimitiveType argPrimitiveType);
        // Function ReliefEntriesByType [R:Integer]
        int GetState_ReliefEntriesByType(TPolygonConnectPrimitiveType argPrimitiveType);
        // Function PolygonReliefAngleByType [R:TPolygonReliefAngle]
        TPolygonReliefAngle GetState_PolygonReliefAngleByType(TPolygonConnectPrimitiveType argPrimitiveType);
        // Function ReliefAirGapByType [R:Integer]
        int GetState_ReliefAirGapByType(TPolygonConnectPrimitiveType argPrimitiveType);
        // Procedure SetState_ConnectStyleByType()
        void SetState_ConnectStyleByType(TPolygonConnectPrimitiveType argPrimitiveType, TPlaneConnectStyle argValue);
        // Procedure SetState_ReliefConductorWidthByType()
        void SetState_ReliefConductorWidthByType(TPolygonConnectPrimitiveType argPrimitiveType, int argValue);
        // Procedure SetState_ReliefEntriesByType()
        void SetState_ReliefEntriesByType(TPolygonConnectPrimitiveType argPrimitiveType, int argValue);
        // Procedure SetState_PolygonReliefAngleByType()
        void SetState_PolygonReliefAngleByType(TPolygonConnectPrimitiveType argPrimitiveType, TPolygonReliefAngle argValue);
        // Procedure SetState_ReliefAirGapByType()
        void SetState_ReliefAirGapByType(TPolygonConnectPrimitiveType argPrimitiveType, int argValue);
    }
}
