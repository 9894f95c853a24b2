/*
 * Declares the early-bound COM contract for a rule object that carries maximum and minimum limits
 * and percents, together with its scope, design-rule-check and naming settings and the general
 * primitive state such as board, layer, flags, owners, geometry and editing calls. The interface
 * holds no state: every call goes straight through a vtable slot to whatever object implements it.
 * Those slots follow declaration order, so position matters as much as signature. Booleans cross
 * as single bytes, object references as COM interface pointers, and strings as BSTRs unless a
 * parameter is marked otherwise.
 */
using System;

namespace RT_PCB
{
    /// <summary>
    /// InterfaceIsIUnknown makes this a vtable-only interface with no IDispatch, so callers bind
    /// early and late-bound scripting cannot reach it. The GUID below is the IID the runtime passes
    /// to QueryInterface when an object is cast to this type, so changing either value breaks casts
    /// of objects that implement the existing identity.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("3B2471D3-15B7-4925-BD2A-195D3D958C27")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPCB_MaxMinHoleSizeConstraint : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// UnmanagedType.Interface returns a raw COM interface pointer, which the runtime wraps in
        /// a runtime callable wrapper. A null pointer comes back as null, so callers check the
        /// result before use.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// No member sets PreserveSig, so each call expects an HRESULT. The declared return value
        /// travels as a trailing out parameter, and a failing HRESULT is thrown as a managed
        /// exception instead of being returned.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals the bool as one byte, replacing the two-byte VARIANT_BOOL that COM interop
        /// uses by default. Every bool parameter and return in this interface carries the same
        /// attribute, and removing it from one would make that slot read or write the wrong width.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// The setter returns nothing beyond the HRESULT, so the only way to confirm the stored
        /// value is to call the matching getter afterwards.
        /// </summary>
        void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        /// <summary>
        /// Takes the index first and the flag second. Passing the same index to
        /// GetState_InSelectionMemory reads back the flag written here.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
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
        /// Read-only through this interface, because no SetState_IsElectricalPrim slot is declared.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// SetState_Board and SetState_Layer sit after the long flag list rather than beside their
        /// getters. Because declaration order is the vtable layout, they have to stay in this
        /// position.
        /// </summary>
        void SetState_Board([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// A string return with no MarshalAs arrives as a BSTR. The runtime copies it into a
        /// managed string and frees the BSTR, so the caller owns only the managed copy.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] makes the string one-way: it is copied out as a BSTR, and nothing the callee does
        /// to that buffer reaches the caller.
        /// </summary>
        void SetState_UniqueID([System.Runtime.InteropServices.In] string argValue);
        /// <summary>
        /// ushort limits the index to 0 through 65535. An int cast into it wraps, so for example
        /// 65536 becomes 0 and 65537 becomes 1.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        /// <summary>
        /// Unlike Index, UnionIndex is a signed 32-bit int, so negative values can be passed and
        /// returned.
        /// </summary>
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
        void SetState_Net([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);
        /// <summary>
        /// Returns a raw address as IntPtr, not a managed reference. The garbage collector does not
        /// track it, and it is only meaningful while the underlying object stays alive.
        /// </summary>
        IntPtr I_ObjectAddress();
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
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify take no arguments and return no value. Any
        /// pairing between them is kept by the implementation and is not enforced by this
        /// declaration.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// An LPWStr StringBuilder is passed as a wide-character buffer sized from the builder's
        /// Capacity, and the text up to the first null is copied back after the call. The callee
        /// cannot grow that buffer, so Capacity must be set before the call to hold the whole
        /// output plus its terminator.
        /// </summary>
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Eight positional arguments share one slot: a one-byte bool, a 32-bit unsigned color,
        /// single-precision opacity and scale values, and ints for argz and argHeight. Swapping two
        /// arguments of the same type compiles without error and silently passes the wrong value.
        /// </summary>
        void SetState_Preview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        /// <summary>
        /// The two scope expressions are plain strings, read and written independently through the
        /// matching SetState_Scope1Expression and SetState_Scope2Expression below.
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
        /// <summary>
        /// Strings are in-only by default, so the explicit [In] here and its absence on
        /// SetState_Comment and SetState_Name marshal identically.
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
        /// Priority is a 16-bit unsigned value, from 0 to 65535, and this interface declares no
        /// setter for it.
        /// </summary>
        ushort Priority();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        /// <summary>
        /// Scope1Includes and Scope2Includes each test a single primitive against one scope and
        /// take it as an interface pointer, so a managed primitive is passed through its
        /// COM-callable wrapper.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// CheckBinaryScope takes two primitives and CheckUnaryScope takes one. IsUnary, further
        /// down, reports which form applies to this rule.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        int GetState_CollisionExpansion();
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        string GetState_ViolationDescriptorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Violation argV);
        /// <summary>
        /// COM has no overloading, so the two ActualCheck declarations are separate vtable slots in
        /// this order. C# chooses between them by argument count: the two-argument form returns a
        /// violation interface, and the three-argument form returns a bool and takes a list.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// argViolations is passed as an interface pointer to an rt_basic.IInterfaceList, and the
        /// bool return is the only other result this overload gives.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// Uses the same StringBuilder buffer marshalling as Export_ToParameters, so the builder's
        /// Capacity must again cover the whole output before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        string GetWhatsThisHelpString();
        /// <summary>
        /// The last ten members form the limit block: five getters followed by five setters for the
        /// same five values. The getters and setters are grouped rather than paired, and that
        /// grouped order is the vtable layout.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AbsoluteValues();
        /// <summary>
        /// The limits are 32-bit ints, so a whole-number value such as 500 is passed and read back
        /// exactly.
        /// </summary>
        int GetState_MaxLimit();
        int GetState_MinLimit();
        /// <summary>
        /// Percents are single-precision floats. A value such as 12.5 round-trips exactly, but 0.1f
        /// widens to about 0.100000001, so compare a returned value against a float literal, not
        /// the double 0.1.
        /// </summary>
        float GetState_MaxPercent();
        float GetState_MinPercent();
        /// <summary>
        /// Each setter in this block stores one value. Nothing in this interface relates
        /// AbsoluteValues to the limits or percents, or the minimum to the maximum.
        /// </summary>
        void SetState_AbsoluteValues([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// SetState_MaxLimit and SetState_MinLimit accept any int, including negative values and a
        /// minimum above the maximum. This declaration places no check between them.
        /// </summary>
        void SetState_MaxLimit(int argValue);
        void SetState_MinLimit(int argValue);
        /// <summary>
        /// The percent setters take a 4-byte float, so a double argument must be cast explicitly,
        /// and any precision beyond single precision is lost in that cast.
        /// </summary>
        void SetState_MaxPercent(float argValue);
        void SetState_MinPercent(float argValue);
    }
}
