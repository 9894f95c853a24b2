/*
 * Declares a COM interface that extends both the rule and the primitive interfaces and lists every
 * member itself: primitive state accessors and flags, geometry and edit calls, rule scope and
 * checking members, and finally a distance getter and setter. The runtime builds this interface's
 * vtable only from the members declared here, in declaration order, so reordering, inserting or
 * removing any line shifts every later slot and calls would land on the wrong native function.
 * Interface-typed values cross as COM interface pointers, each bool as a single byte, and strings
 * without an explicit attribute use the COM default of BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.Dxp.Interfaces;
using rt_basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identifier the runtime asks the native object for when a reference
    /// is cast to this type, so it must not change. The InterfaceIsIUnknown layout means slots
    /// start straight after the three IUnknown methods, with no IDispatch slots in between.
    /// </summary>
    [Guid("29456AF0-ACCD-4FD0-A22E-B621A6076419")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SMDToCornerConstraint : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// A null native interface pointer comes back as a null reference, so callers need to check
        /// before using the board.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 marshals the bool as one byte. Without it, the default four-byte Win32 BOOL would be
        /// assumed and the value read across the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// The index is passed straight through with no range check on the managed side, so its
        /// valid range is whatever the native object accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// Pairs with the getter above and takes the same index. The value is written as one byte,
        /// like every bool in this interface.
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
        /// A null board is passed as a null interface pointer. No reference counting beyond the
        /// runtime's own wrapper handling happens here.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Each string getter returns a BSTR that the marshaler copies into a managed string and
        /// then frees, so callers receive an ordinary string.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] marshals the managed string one way into a BSTR for the call. Any change the native
        /// side makes to that buffer is not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so it can only range from 0 to 65535.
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

        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// The returned IntPtr is a raw native address. It is neither tracked by the garbage
        /// collector nor reference counted, so it stays valid only while the native object it
        /// belongs to lives.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// The rectangle comes back by value as a struct, so editing the returned copy does not
        /// change the object. The same holds for the two variants below.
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

        /// <summary>
        /// Offsets and target positions are plain 32-bit integers in the same coordinate units as
        /// the rectangle values above.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror take the same pair of arguments but occupy separate slots, so each
        /// must keep its position.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// The runtime passes the builder's buffer to native code as a wide-character string and
        /// copies the text back up to the first null. The builder's capacity must be large enough
        /// before the call, or the output will be cut short.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments are passed by position: a one-byte bool, a 32-bit unsigned colour,
        /// then floats and ints. Their order and types must match the native signature exactly,
        /// because nothing checks them at run time.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz,
            int argHeight, float argsx, float argsy, float argSZ);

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
        /// The two scope setters, like the string setters below, hand the string to native code for
        /// the duration of the call only.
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
        /// The priority is returned as an unsigned 16-bit value.
        /// </summary>
        ushort Priority();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);

        /// <summary>
        /// Each scope test takes a primitive as an interface pointer and returns a one-byte bool.
        /// The binary tests below take two primitives in a fixed order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        int GetState_CollisionExpansion();

        string GetState_DataSummaryString();

        string GetState_ShortDescriptorString();

        string GetState_ScopeDescriptorString();

        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// The two ActualCheck overloads occupy two consecutive vtable slots. C# chooses between
        /// them by argument count, but COM sees only their order, so they must stay in this
        /// sequence. This one returns a violation interface pointer, which may arrive as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        /// <summary>
        /// This overload passes the list as an interface pointer and reports its outcome through
        /// the one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
            [MarshalAs(UnmanagedType.Interface)] IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// This export uses the same caller-sized buffer rules as Export_ToParameters but is a
        /// separate slot, so both must stay in place.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        string GetWhatsThisHelpString();

        /// <summary>
        /// The distance accessors are the final two slots, so any member added later has to go
        /// after them to keep earlier slot positions intact.
        /// </summary>
        int GetState_Distance();

        void SetState_Distance(int argValue);
    }
}
