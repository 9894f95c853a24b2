/*
 * Declares the COM-callable contract for a PCB design rule that is also a board primitive. It
 * repeats the primitive surface: board and layer, selection and record flags, ownership by net,
 * component, polygon, coordinate or dimension, bounding rectangles, move, rotate and mirror
 * operators, and modify handshaking. Rule-specific members follow: scope expressions, rule, net
 * and layer kind, comment, name, DRC enable, priority, scope tests against primitives, descriptor
 * strings and ActualCheck, which returns violations. Because the interface is exposed as an
 * IUnknown-based vtable, the order of members, their signatures and their marshaling attributes
 * together fix its binary layout.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.Interfaces;
using Basic;
using rt_basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID that COM clients pass to QueryInterface. InterfaceIsIUnknown
    /// gives an early-bound vtable with no IDispatch, so members take slots in declaration order
    /// after the three IUnknown methods. Inserting, removing or reordering members shifts every
    /// later slot and breaks already compiled clients unless the Guid changes as well.
    /// </summary>
    [ComVisible(true)]
    [Guid("3157B6E1-5212-4BE9-AF01-013E7DA372E2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Rule : IPCB_Primitive
    {
        /// <summary>
        /// Marshaled as a COM interface pointer of the declared type rather than as a generic
        /// IUnknown or variant. The same applies to every interface-typed return and parameter
        /// below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 passes the bool as a single byte, not as the default four-byte Win32
        /// BOOL. Every bool return and parameter on this interface carries it, and dropping it on
        /// one member would change that slot's calling signature.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The flag is addressed by an integer slot index. Its valid range is decided by the
        /// implementation, not by this declaration.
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

        //
        // some access to V6 record style flags.
        //

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

        //
        // general V6_Base state accessors
        //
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

        //
        // more V6_Base state accessors
        //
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
        /// Only a getter is declared for this flag, so it is read-only through IPCB_Rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();


        //
        // subordinate object state members
        //

        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);

        //
        // string accessors
        //

        new string GetState_ObjectIDString();
        /// <summary>
        /// String returns without MarshalAs use the default COM string marshaling, a BSTR that the
        /// interop layer frees after copying it into a managed string.
        /// </summary>
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        new string GetState_Handle();
        /// <summary>
        /// [In] marks the string as one-way, caller to callee. Strings already marshal in-only by
        /// default, so SetState_Comment and SetState_Name without it behave the same.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        //
        // other state accessors
        //
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);

        //
        // some reach into the data model
        //
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        int GetState_ReliefConductorWidth();
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();

        //
        // very general state accessors
        //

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
        /// Returned as a raw IntPtr with no marshaling. The marshaler neither reference-counts nor
        /// frees what it points to.
        /// </summary>
        new IntPtr I_ObjectAddress();
        new TCoordRect BoundingRectangle();
        new TCoordRect BoundingRectangleForSelection();
        new TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsFreePrimitive();
        /// <summary>
        /// The file format version is passed by value, so a primitive can report different
        /// saveability for different target formats.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        //
        // operators
        //
        new void MoveByXY(int argX, int argY);
        new void MoveToXY(int argX, int argY);

        /// <summary>
        /// Unlike the int arguments of the move and flip operators, the rotation amount is a
        /// double.
        /// </summary>
        new void RotateBy(double argngle);

        new void FlipXY(int argxis, TMirrorOperation argMirrOp);
        new void Mirror(int argxis, TMirrorOperation argMirrOp);

        new void SwapLayerPairs();

        new void GraphicallyInvalidate();

        //
        // modification handshaking
        //
        new void BeginModify();
        new void EndModify();
        new void CancelModify();

        //
        // utility
        //
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();

        //
        // abstract accessors for V7 layer stuff
        //
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        new TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Primitive Replicate();
        /// <summary>
        /// All eight arguments are positional across the vtable call: bool as one byte, then uint
        /// colour, float opacity, two ints and three floats. Their order and types must match the
        /// implementation exactly.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity,
            int argz, int argHeight, float argsx, float argsy, float argSZ);

        /// <summary>
        /// Scope 1 and scope 2 are separate expression strings, each with its own getter and
        /// setter. They are tested through Scope1Includes and Scope2Includes.
        /// </summary>
        string GetState_Scope1Expression();
        string GetState_Scope2Expression();
        TRuleKind GetState_RuleKind();
        TNetScope GetState_NetScope();
        TRuleLayerKind GetState_LayerKind();
        string GetState_Comment();
        new string GetState_Name();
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
        new void SetState_Name(string argValue);
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Priority is a ushort, so values run from 0 to 65535.
        /// </summary>
        ushort Priority();

        /// <summary>
        /// The scope tests split by arity: ScopeKindIsValid takes a scope kind, Scope1Includes,
        /// Scope2Includes and CheckUnaryScope take one primitive, and NetScopeMatches and
        /// CheckBinaryScope take a pair.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        string GetState_ViolationDescriptorString(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// COM has no overloading, so the two ActualCheck methods are distinct vtable slots. Type
        /// library export gives the second one a decorated name, such as ActualCheck_2, for
        /// unmanaged clients. This one returns a violation interface for the pair.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        /// <summary>
        /// This overload reports success as a one-byte bool and receives the violation list as an
        /// IInterfaceList. The slot order of the two overloads must not be swapped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
            [MarshalAs(UnmanagedType.Interface)] IInterfaceList
                argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// It has the same buffer rules as Export_ToParameters: the StringBuilder is a caller-sized
        /// wide-character buffer filled in place.
        /// </summary>
        void Export_ToParameters_IPCB_Rule(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        /// <summary>
        /// Returned as a BSTR like the other unannotated strings. The interop layer frees it after
        /// conversion.
        /// </summary>
        string GetWhatsThisHelpString();
    }
}
