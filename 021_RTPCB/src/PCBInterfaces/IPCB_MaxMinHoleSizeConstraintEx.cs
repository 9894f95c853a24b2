/*
 * Declares a COM interop view of a native rule object for .NET code. The interface is
 * IUnknown-based, so the runtime calls each method through the vtable slot given by its position
 * in this list, not by its name. The inherited primitive and rule members are redeclared here with
 * new so that they occupy slots in the same order as the native object. The accessors for the max
 * and min limits are then added at the end. Reordering, inserting or removing any member shifts
 * every later slot, and calls then land on the wrong native function. Booleans cross as one byte,
 * strings as BSTRs and interface-typed values as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    /// <summary>
    /// Casting a runtime-callable wrapper to this interface issues a QueryInterface for this GUID.
    /// If the native object does not answer to it, the cast throws InvalidCastException.
    /// ComInterfaceType.InterfaceIsIUnknown means there is no IDispatch and no late binding, only
    /// slot order.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("967427E5-86A2-46B4-A714-CF3B63245385"), ComVisible(true)]
    public interface IPCB_MaxMinHoleSizeConstraintEx : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// The returned pointer is wrapped in a runtime-callable wrapper typed as IPCB_Board. A
        /// null pointer from the native side arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Board GetState_Board();

        new RT_PCB.TObjectId GetState_ObjectID();

        new RT_PCB.TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 makes the bool one byte. Without it, interop would use a four-byte
        /// Win32 BOOL and read or write the wrong width on the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selected();

        /// <summary>
        /// The same one-byte rule applies to bool arguments, so every bool parameter in this
        /// interface carries MarshalAs I1.
        /// </summary>
        new void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsPreRoute();

        new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex is passed straight through as a 32-bit int, and nothing on the managed side
        /// checks its range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InSelectionMemory(int argIndex);

        new void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_PadCacheRobotFlag();

        new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled();

        new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_Direct();

        new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vNet();

        new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vPolygon();

        new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vComponent();

        new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vCoordinate();

        new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Enabled_vDimension();

        new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Used and DRCError are declared without new, unlike their neighbours, yet they still take
        /// their slots here in this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag1();

        new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag2();

        new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_MiscFlag3();

        new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_EnableDraw();

        new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_Moveable();

        new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_UserRouted();

        new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_TearDrop();

        new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting();

        new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting_Top();

        new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTenting_Bottom();

        new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTestPoint_Top();

        new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsTestPoint_Bottom();

        new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAssyTestPoint_Top();

        new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsAssyTestPoint_Bottom();

        new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsKeepout();

        new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_AllowGlobalEdit();

        new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_PolygonOutline();

        new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InBoard();

        new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InPolygon();

        new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InComponent();

        new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InNet();

        new void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InCoordinate();

        new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_InDimension();

        new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DrawAsPreview();

        new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_IsElectricalPrim();

        /// <summary>
        /// Getters and setters are not kept in pairs, because slot order follows the native layout.
        /// IsElectricalPrim has only a getter, and SetState_Board comes right after it.
        /// </summary>
        new void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);

        new void SetState_Layer(RT_PCB.TV6_Layer argLayer);

        /// <summary>
        /// Strings without MarshalAs cross as BSTRs by default in COM interop. The runtime copies
        /// the returned BSTR into a managed string and frees the native one.
        /// </summary>
        new string GetState_ObjectIDString();

        new string GetState_Identifier();

        new string GetState_DescriptorString();

        new string GetState_DetailString();

        new string GetState_UniqueId();

        new string GetState_Handle();

        /// <summary>
        /// The [In] attribute makes the string flow only into the native call, so native changes to
        /// the buffer are not copied back.
        /// </summary>
        new void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// Index is an unsigned 16-bit value, so values above 65535 cannot be passed through
        /// SetState_Index.
        /// </summary>
        new ushort GetState_Index();

        new void SetState_Index(ushort argIndex);

        new int GetState_UnionIndex();

        new void SetState_UnionIndex(int argValue);

        /// <summary>
        /// The enum and int results here are returned by value, with no marshalling attributes
        /// needed.
        /// </summary>
        new RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        new int GetState_ReliefConductorWidth();

        new int GetState_ReliefEntries();

        new int GetState_ReliefAirGap();

        new int GetState_PasteMaskExpansion();

        new int GetState_SolderMaskExpansion();

        new int GetState_PowerPlaneClearance();

        new int GetState_PowerPlaneReliefExpansion();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Net GetState_Net();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Component GetState_Component();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Polygon GetState_Polygon();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Dimension GetState_Dimension();

        /// <summary>
        /// A struct result such as TViewableObjectID is returned by value. Its layout must match
        /// the native one field for field.
        /// </summary>
        new RT_PCB.TViewableObjectID GetState_ViewableObjectID();

        new void SetState_Net([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);

        new void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);

        new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);

        new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);

        new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);

        /// <summary>
        /// I_ObjectAddress returns a raw IntPtr. The runtime does nothing to keep the pointed-to
        /// object alive, so the address is only usable while the native object exists.
        /// </summary>
        new IntPtr I_ObjectAddress();

        /// <summary>
        /// The three bounding rectangles come back as TCoordRect structs by value, one per slot, in
        /// this order.
        /// </summary>
        new Basic.TCoordRect BoundingRectangle();

        new Basic.TCoordRect BoundingRectangleForSelection();

        new Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// Coordinates and offsets are 32-bit ints, while the rotation in RotateBy is a double.
        /// </summary>
        new void MoveByXY(int argX, int argY);

        new void MoveToXY(int argX, int argY);

        new void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror have the same signature, so swapping their order would compile and
        /// then silently call the other function.
        /// </summary>
        new void FlipXY(int argxis, RT_PCB.TMirrorOperation argMirrOp);

        new void Mirror(int argxis, RT_PCB.TMirrorOperation argMirrOp);

        new void SwapLayerPairs();

        new void GraphicallyInvalidate();

        new void BeginModify();

        new void EndModify();

        new void CancelModify();

        /// <summary>
        /// A StringBuilder marshalled as LPWStr hands the callee a wide-character buffer sized from
        /// the builder's Capacity. The callee's text is copied back after the call, so the caller
        /// must give enough capacity first.
        /// </summary>
        new void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        new int RequiredParamterSpace();

        new void SetState_V7Layer(Basic.TV7_Layer argL);

        new Basic.TV7_Layer GetState_V7Layer();

        new Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate returns the copy typed as IPCB_Primitive. Treating it as this interface again
        /// requires a cast, which issues a new QueryInterface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Primitive Replicate();

        /// <summary>
        /// The eight preview arguments are passed in this order: a one-byte bool, a uint colour,
        /// floats and ints. Each float is four bytes.
        /// </summary>
        new void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        new string GetState_Scope1Expression();

        new string GetState_Scope2Expression();

        new RT_PCB.TRuleKind GetState_RuleKind();

        new RT_PCB.TNetScope GetState_NetScope();

        new RT_PCB.TRuleLayerKind GetState_LayerKind();

        /// <summary>
        /// The rule members from RT_PCB.IPCB_Rule begin around here. They still follow the
        /// primitive members, so the slot order of the base interfaces carries over.
        /// </summary>
        new string GetState_Comment();

        new string GetState_Name();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DRCEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_DefinedByLogicalDocument();

        /// <summary>
        /// Scope expressions are handed over as BSTRs, and no check happens on the managed side
        /// before the native call.
        /// </summary>
        new void SetState_Scope1Expression([In] string argValue);

        new void SetState_Scope2Expression([In] string argValue);

        new void SetState_RuleKind(RT_PCB.TRuleKind argValue);

        new void SetState_NetScope(RT_PCB.TNetScope argValue);

        new void SetState_LayerKind(RT_PCB.TRuleLayerKind argValue);

        new void SetState_Comment(string argValue);

        new void SetState_Name(string argValue);

        new void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

        new ushort Priority();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ScopeKindIsValid(RT_PCB.TScopeKind argScopeKind);

        /// <summary>
        /// Primitive arguments are marshalled as COM interface pointers. Passing null sends a null
        /// pointer to the native check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);

        new int GetState_CollisionExpansion();

        new string GetState_DataSummaryString();

        new string GetState_ShortDescriptorString();

        new string GetState_ScopeDescriptorString();

        new string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);

        /// <summary>
        /// C# tells the two ActualCheck overloads apart by their parameters, while COM tells them
        /// apart only by slot. This one returns the violation object, and the next one adds to
        /// argViolations and returns a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ActualCheck([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsUnary();

        /// <summary>
        /// Export_ToParameters_IPCB_Rule follows the same buffer rule as Export_ToParameters: the
        /// StringBuilder must have enough capacity before the call.
        /// </summary>
        new void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        new string GetWhatsThisHelpString();

        /// <summary>
        /// These five getters and five setters are the only members declared by this interface
        /// itself. Because they come last, adding members after them leaves every earlier slot
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AbsoluteValues();

        /// <summary>
        /// The limits are 32-bit ints, while the percentages in the next two getters are doubles,
        /// so the two pairs have different native widths.
        /// </summary>
        int GetState_MaxLimit();

        int GetState_MinLimit();

        double GetState_MaxPercent();

        double GetState_MinPercent();

        /// <summary>
        /// The setters come in the same order as the getters above: flag, max limit, min limit, max
        /// percent, min percent.
        /// </summary>
        void SetState_AbsoluteValues([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MaxLimit(int argValue);

        void SetState_MinLimit(int argValue);

        void SetState_MaxPercent(double argValue);

        void SetState_MinPercent(double argValue);
    }
}
