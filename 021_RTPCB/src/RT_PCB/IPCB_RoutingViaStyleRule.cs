/*
 * Declares the COM interface through which managed code calls a native routing via style rule
 * object; nothing in it is implemented in managed code. Because the interface is IUnknown-based,
 * each call is dispatched by its slot position in declaration order. Members of the primitive and
 * rule roles are therefore listed here again, ahead of the via-specific members: in .NET COM
 * interop a derived interface does not get its base interfaces' slots. Values are read and written
 * through GetState_/SetState_ methods, booleans cross the boundary as single bytes, and object
 * references cross as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// ComVisible exposes the interface to COM. InterfaceIsIUnknown gives it a plain vtable with no
    /// IDispatch members, so the Guid must be the native interface's exact IID or QueryInterface
    /// for it fails.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A9946BC1-767D-444B-A10E-A4A038829F99")]
    public interface IPCB_RoutingViaStyleRule : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper, and a null
        /// pointer comes back as null, so callers must check before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();
        RT_PCB.TObjectId GetState_ObjectID();
        RT_PCB.TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte, zero for false and nonzero for true.
        /// Without it the default four-byte BOOL would be read, and it would not match a one-byte
        /// native boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The index goes to the native side unchecked, so any bounds on argIndex are enforced
        /// there, if anywhere.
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
        /// Setters are not placed next to their getters here; every member sits at the slot the
        /// native vtable gives it. Moving SetState_Board or SetState_Layer up beside their getters
        /// would shift every later slot and make calls land on the wrong native method.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void SetState_Layer(RT_PCB.TV6_Layer argLayer);
        /// <summary>
        /// Strings with no MarshalAs attribute in a COM interface marshal as BSTR by default. The
        /// marshaller frees the returned BSTR after copying it into a managed string.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] marks the string as input only, so changes the callee makes to the buffer are not
        /// copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        /// <summary>
        /// Int32 and int are the same type, so the mixed spellings here and in the setter do not
        /// change the marshalled signature.
        /// </summary>
        Int32 GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        Int32 GetState_ReliefConductorWidth();
        Int32 GetState_ReliefEntries();
        Int32 GetState_ReliefAirGap();
        Int32 GetState_PasteMaskExpansion();
        Int32 GetState_SolderMaskExpansion();
        Int32 GetState_PowerPlaneClearance();
        Int32 GetState_PowerPlaneReliefExpansion();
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
        /// Returned as a raw IntPtr with no marshalling, so no reference counting or lifetime
        /// management comes with it.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// The coordinate rectangle is returned by value, so its managed field layout has to match
        /// the native structure for the fields to read correctly.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        /// <summary>
        /// The version enum is passed by value as its underlying integer, so its numeric values
        /// must match the native enumeration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void RotateBy(double argngle);
        void FlipXY(Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
        void Mirror(Int32 argxis, RT_PCB.TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// LPWStr with a StringBuilder passes a writable wide-character buffer. The callee writes
        /// into it in place, and it can only hold as many characters as the builder's capacity
        /// allows when the call is made.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        Int32 RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// The copy is typed as the base primitive interface. Getting the via style rule members
        /// from it takes a cast, which runs a QueryInterface for this interface's IID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate();
        /// <summary>
        /// All eight preview arguments are passed by value in this exact order. A caller swapping
        /// two same-typed arguments, such as argsx and argsy, gets no compile error, only wrong
        /// values on the native side.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, Single argOpacity, Int32 argz, Int32 argHeight, Single argsx, Single argsy, Single argSZ);
        /// <summary>
        /// Rule-level members start here. They follow the primitive members because that is their
        /// native slot order.
        /// </summary>
        string GetState_Scope1Expression();
        string GetState_Scope2Expression();
        RT_PCB.TRuleKind GetState_RuleKind();
        RT_PCB.TNetScope GetState_NetScope();
        RT_PCB.TRuleLayerKind GetState_LayerKind();
        string GetState_Comment();
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();
        void SetState_Scope1Expression([In] string argValue);
        void SetState_Scope2Expression([In] string argValue);
        void SetState_RuleKind(RT_PCB.TRuleKind argValue);
        void SetState_NetScope(RT_PCB.TNetScope argValue);
        void SetState_LayerKind(RT_PCB.TRuleLayerKind argValue);
        /// <summary>
        /// Strings passed by value are input-only by default, so these setters behave like the [In]
        /// string setters above even without the attribute.
        /// </summary>
        void SetState_Comment(string argValue);
        void SetState_Name(string argValue);
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Priority comes back as an unsigned 16-bit value with no marshalling attribute.
        /// </summary>
        ushort Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(RT_PCB.TScopeKind argScopeKind);
        /// <summary>
        /// A passed primitive is marshalled as a COM interface pointer. A null reference is sent as
        /// a null pointer, and how that is handled is up to the native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        Int32 GetState_CollisionExpansion();
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
        /// <summary>
        /// This overload and the next share a name but take separate vtable slots. Their relative
        /// order decides which native method each signature reaches, so they must not be swapped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        /// <summary>
        /// This form reports through a bool, plus the argViolations list passed in as an interface
        /// pointer, instead of returning one violation object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// Takes the same kind of caller-sized wide-character buffer as Export_ToParameters above,
        /// with the same capacity limit.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        string GetWhatsThisHelpString();
        /// <summary>
        /// Via-specific members begin here. Their slots follow every inherited member, so new
        /// members can only be appended after the last one without breaking existing calls.
        /// </summary>
        Int32 GetState_MinHoleWidth();
        Int32 GetState_MaxHoleWidth();
        Int32 GetState_PreferedHoleWidth();
        Int32 GetState_MinWidth();
        Int32 GetState_MaxWidth();
        Int32 GetState_PreferedWidth();
        /// <summary>
        /// The via style travels as an enum value by value, so TRouteVia's numbering must match the
        /// native one.
        /// </summary>
        RT_PCB.TRouteVia GetState_ViaStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseViaTemplates();
        void SetState_MinHoleWidth(Int32 argValue);
        void SetState_MaxHoleWidth(Int32 argValue);
        void SetState_PreferedHoleWidth(Int32 argValue);
        void SetState_MinWidth(Int32 argValue);
        void SetState_MaxWidth(Int32 argValue);
        void SetState_PreferedWidth(Int32 argValue);
        void SetState_ViaStyle(RT_PCB.TRouteVia argValue);
        void SetState_UseViaTemplates([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The template members below work on the rule's list of via templates, read back through
        /// GetViaTemplateCount and GetViaTemplate.
        /// </summary>
        void DeleteAllViaTemplates();
        void DeleteMissingViaTemplates();
        /// <summary>
        /// Both strings are marshalled explicitly as BSTR, which is also what a COM interface
        /// string gets by default.
        /// </summary>
        void AddViaTemplate([MarshalAs(UnmanagedType.BStr)] string argTemplateGUID, [MarshalAs(UnmanagedType.BStr)] string argTemplateName);
        /// <summary>
        /// argTemplateGUID is passed as a plain string, so it marshals as BSTR just like the
        /// explicitly attributed strings in AddViaTemplate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsViaTemplateUsed(string argTemplateGUID);
        /// <summary>
        /// The count comes from the native object on each call, so a loop over GetViaTemplate
        /// should read it again after any call that adds or deletes templates.
        /// </summary>
        int GetViaTemplateCount();
        /// <summary>
        /// The index is passed by value with [In] and is not range-checked on the managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_PadViaTemplate GetViaTemplate([In] int argIndex);
    }
}
