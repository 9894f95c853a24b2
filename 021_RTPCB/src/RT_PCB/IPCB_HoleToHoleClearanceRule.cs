/*
 * Declares the managed view of a native COM object for a hole-to-hole clearance rule, so .NET code
 * can read and change that object's primitive state, rule scope, check settings and gap through
 * one interface pointer. Each call goes straight to the native vtable slot that matches the
 * member's position in the declaration, with no managed logic in between. Boolean values cross as
 * single bytes, interface-typed values as COM interface pointers, and strings use COM's default
 * string marshaling. The interface names IPCB_Rule and IPCB_Primitive as bases, but for an
 * IUnknown-based interop interface the slots used through this type come only from the members
 * declared in its own body.
 */
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface identifier the native object must accept in QueryInterface.
    /// InterfaceIsIUnknown means the slots begin right after the three IUnknown slots and there are
    /// no IDispatch slots, so inserting, removing or reordering any member below shifts every later
    /// slot and sends calls to the wrong native method.
    /// </summary>
    [Guid("758B8371-7A71-4305-A201-45B5C8EBF3E3"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_HoleToHoleClearanceRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// MarshalAs Interface hands back a COM interface pointer, which the runtime wraps in a
        /// callable wrapper typed as IPCB_Board, not a variant or dispatch pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the result as one byte, with zero read as false, instead of
        /// the default four-byte Win32 BOOL. Dropping it would read the wrong width from a one-byte
        /// native result.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// The parameter gets the same one-byte boolean marshaling. It has no In attribute, but a
        /// by-value bool is marshaled inward only either way.
        /// </summary>
        void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        /// <summary>
        /// The index travels as a by-value 32-bit int, and the flag as one byte. Which index values
        /// are accepted is decided by the native object, not checked here.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// IsElectricalPrim has a getter only, unlike the flags above, so it cannot be changed
        /// through this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// The board comes in as a COM interface pointer, so the native side receives the
        /// underlying object rather than the managed wrapper.
        /// </summary>
        void SetState_Board([In, MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer([In] TV6_Layer argLayer);
        /// <summary>
        /// String results use default COM string marshaling: a BSTR that the interop layer copies
        /// into a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// The setter is spelled UniqueID while the getter is spelled UniqueId. Managed callers
        /// bind to these exact names, while the native binding is by slot, so renaming either one
        /// breaks callers but not the native call.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is a 16-bit unsigned value, so it ranges from 0 to 65535 in both the getter
        /// and the setter below.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index([In] UInt16 argIndex);
        Int32 GetState_UnionIndex();
        void SetState_UnionIndex([In] Int32 argValue);
        /// <summary>
        /// The plane-connect, relief, mask and plane-clearance values from here to
        /// GetState_PowerPlaneReliefExpansion are getters only. No setters for them are declared in
        /// this interface.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        Int32 GetState_ReliefConductorWidth();
        Int32 GetState_ReliefEntries();
        Int32 GetState_ReliefAirGap();
        Int32 GetState_PasteMaskExpansion();
        Int32 GetState_SolderMaskExpansion();
        Int32 GetState_PowerPlaneClearance();
        Int32 GetState_PowerPlaneReliefExpansion();
        /// <summary>
        /// Net, component, polygon, coordinate and dimension each come back as a separate interface
        /// pointer, and each has a matching setter below that passes the pointer back in.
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
        TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net([In, MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([In, MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([In, MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([In, MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([In, MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        /// <summary>
        /// Returns the native object's address as a pointer-sized integer. The garbage collector
        /// does not track it and it carries no ownership, so it is only meaningful while the native
        /// object is alive.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        /// <summary>
        /// The three bounding methods are separate slots, each returning a Basic.TCoordRect struct
        /// by value.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Both move methods take their pair as two by-value 32-bit ints.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The angle is passed as a 64-bit double.
        /// </summary>
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify are three parameterless slots. Nothing in this
        /// interface enforces pairing or order between them, so any such rule is kept by the native
        /// object.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is marshaled as a caller-allocated wide-character buffer that the
        /// native side fills and the runtime copies back. Its Capacity sets the buffer size, so
        /// Capacity must be large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// The name is spelled RequiredParamterSpace exactly as declared here, and managed callers
        /// must use that spelling.
        /// </summary>
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// The copy comes back typed as IPCB_Primitive. A caller that needs rule members must cast
        /// it, and on a runtime-callable wrapper that cast performs a QueryInterface on the native
        /// object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Takes eight by-value arguments in fixed positional order: a one-byte flag, a 32-bit
        /// unsigned value, a float, two ints and three floats. Swapping any two shifts values
        /// between the native parameters without a compile error when their types match.
        /// </summary>
        void SetState_Preview([In, MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        /// <summary>
        /// The two scope expressions are plain strings that the native side stores and evaluates.
        /// They are not parsed or validated on the managed side.
        /// </summary>
        string GetState_Scope1Expression();
        string GetState_Scope2Expression();
        TRuleKind GetState_RuleKind();
        TNetScope GetState_NetScope();
        TRuleLayerKind GetState_LayerKind();
        string GetState_Comment();
        string GetState_Name();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();
        void SetState_Scope1Expression([In] string argValue);
        void SetState_Scope2Expression([In] string argValue);
        void SetState_RuleKind([In] TRuleKind argValue);
        void SetState_NetScope([In] TNetScope argValue);
        void SetState_LayerKind([In] TRuleLayerKind argValue);
        void SetState_Comment([In] string argValue);
        void SetState_Name([In] string argValue);
        void SetState_DRCEnabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Priority is a 16-bit unsigned value, so it ranges from 0 to 65535.
        /// </summary>
        ushort Priority();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        /// <summary>
        /// The scope tests take a primitive as an interface pointer and return a one-byte boolean.
        /// The unary and binary variants below follow the same pattern for one or two primitives.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        int GetState_CollisionExpansion();
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        string GetState_ViolationDescriptorString([In, MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
        /// <summary>
        /// ActualCheck is overloaded. C# picks an overload by its argument list, while COM sees two
        /// consecutive slots. This one returns an IPCB_Violation pointer, and the next one reports
        /// through the supplied IInterfaceList and returns a one-byte boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// A second parameter-export slot, with the same caller-sized wide-character buffer rule as
        /// Export_ToParameters.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        string GetWhatsThisHelpString();
        /// <summary>
        /// The gap is read and written as a 32-bit int. No range is checked on the managed side, so
        /// the native object decides which values it accepts.
        /// </summary>
        int GetState_Gap();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowStackedMicroVias();
        void SetState_Gap([In] int argValue);
        void SetState_AllowStackedMicroVias([In, MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
