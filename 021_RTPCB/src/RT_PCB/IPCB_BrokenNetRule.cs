/*
 * Declares how .NET code sees a Broken Net rule object that lives in unmanaged code, through COM
 * interop and an IUnknown-based vtable. Its members cover three areas: primitive state (board,
 * layer, many one-byte flags, and the attached net, component, polygon, coordinate and dimension),
 * geometry and edit calls, and rule state with its scope tests and checks. Being an interface, it
 * holds no managed state, and every call goes straight to the native object. With
 * InterfaceIsIUnknown, declaration order is the binary contract: each member's position is its
 * vtable slot, so the sequence must match the native object exactly.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The IPCB_BrokenNetRule interface specifies properties and methods to access a Broken Net
    /// rule.
    /// </summary>
    [Guid("BCEBFF25-56A8-46F2-AAC6-F5AE50537220")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_BrokenNetRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// COM interop builds this interface's vtable only from the members declared here, in
        /// order, after the three IUnknown slots. Adding, removing or moving any member shifts
        /// every later slot, and calls then land on the wrong native method. The board comes back
        /// as a COM interface pointer wrapped for managed use, and a null native pointer arrives as
        /// null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals the bool as a single byte, zero for false and nonzero for true. Without it,
        /// COM interop would use a two-byte VARIANT_BOOL, which would not match a native one-byte
        /// value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// Each flag setter that follows pairs with the getter just above it and needs the same I1
        /// marshaling on its parameter. A mismatch between how a value is written and how it is
        /// read shows up only at run time, not at compile time.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex selects one entry of an indexed set of flags. It travels as a 32-bit int, and
        /// nothing on the managed side checks its range, so handling of an out-of-range index rests
        /// with the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The _Enabled_Direct and _Enabled_v variants each have their own getter and setter slots.
        /// Nothing in this declaration ties them to GetState_Enabled, so each one has to be read
        /// and written on its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // TearDropped means the pad is teardropped.
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // IsTenting indicates pad or via has at least one layer with tenting
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // IsTenting_Top means pad/via has top layer with tenting
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // IsTenting_Bottom means pad/via has bottom layer with tenting
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// GetState_IsElectricalPrim has no matching setter, so this interface exposes it as
        /// read-only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        // Sets/Gets.
        void SetState_Board(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        /// <summary>
        /// The layer is exposed twice: as TV6_Layer here and as TV7_Layer through the V7Layer pair
        /// further down. These are separate slots, and setting one through this interface does not
        /// call the other.
        /// </summary>
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// A string returned without MarshalAs uses the COM default, BSTR. The marshaler copies the
        /// text into a managed string and frees the native BSTR, so callers never release it
        /// themselves.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] states the one-way direction explicitly: the text goes out as a BSTR and nothing is
        /// copied back. The setter is spelled UniqueID and the getter UniqueId. This does not
        /// matter to the binding, since only slot order decides which native method runs.
        /// </summary>
        void SetState_UniqueID(  [In] String argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so only 0 through 65535 fit. For example, a
        /// managed int of 70000 has to be narrowed by the caller before SetState_Index will accept
        /// it.
        /// </summary>
        UInt16 GetState_Index();
        void SetState_Index(UInt16 argIndex);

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

        /// <summary>
        /// Each attached object arrives as a COM interface pointer. A primitive with no net,
        /// component, polygon, coordinate or dimension can yield null here, so the result should be
        /// checked before use.
        /// </summary>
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

        /// <summary>
        /// These setters send interface pointers into native code. Passing null sends a null
        /// pointer, and what that means is decided by the native object.
        /// </summary>
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        // Address in memory (Can be used for test purposes.)
        IntPtr I_ObjectAddress();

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
        void RotateBy(Double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();

        void BeginModify();
        void EndModify();
        void CancelModify();

        // This method is used to generate a string of name-value pairs that can be
        // used to create an object of the same type with the same properties at a
        // later time, e.g. when copying to the internal clipboard.
        void Export_ToParameters(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        /// <summary>
        /// The StringBuilder given to Export_ToParameters above is marshaled as a writable
        /// wide-character buffer whose size comes from its Capacity. The native text is copied back
        /// into it after the call, so the capacity must already be large enough beforehand because
        /// the buffer cannot grow during the call.
        /// </summary>
        int RequiredParamterSpace(); 

        void SetState_V7Layer(Basic.TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// All eight preview arguments are passed by value in declared order. The bool is a single
        /// byte, the colour argument is an unsigned 32-bit value, and the three Single values are
        /// 32-bit floats, so a double must be narrowed by the caller.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable,
            UInt32 argColor,
            Single argOpacity,
            int argz,
            int argHeight,
            Single argsx,
            Single argsy,
            Single argSZ);

        /// <summary>
        /// Scope1Expression and Scope2Expression are independent strings, each with its own setter
        /// further down. A rule can therefore hold a first-scope expression while the second one is
        /// still unset.
        /// </summary>
        String GetState_Scope1Expression();
        String GetState_Scope2Expression();

        TRuleKind GetState_RuleKind();
        // default scope
        TNetScope GetState_NetScope();
        // default layer
        TRuleLayerKind GetState_LayerKind();

        String GetState_Comment();
        String GetState_Name();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();

        // Sets/Gets.
        void SetState_Scope1Expression([In] String argValue);
        void SetState_Scope2Expression([In] String argValue);
        void SetState_RuleKind(TRuleKind argValue);
        // default scope
        void SetState_NetScope(TNetScope argValue);
        // default layer
        void SetState_LayerKind(TRuleLayerKind argValue);
        /// <summary>
        /// Without [In], a string parameter is still passed in only, because strings are marshaled
        /// one way by default. The [In] on the neighbouring setters therefore changes nothing at
        /// run time.
        /// </summary>
        void SetState_Comment(String argValue);
        void SetState_Name(String argValue);
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Priority comes back as an unsigned 16-bit value, so it ranges from 0 to 65535 and is
        /// never negative.
        /// </summary>
        UInt16 Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        /// <summary>
        /// NetScopeMatches and CheckBinaryScope take two interface pointers, while Scope1Includes,
        /// Scope2Includes and CheckUnaryScope take one. Every result is a one-byte bool.
        /// </summary>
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
        string GetState_ViolationDescriptorString(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// ActualCheck is overloaded. This form returns one IPCB_Violation pointer, which can be
        /// null, while the next form returns a one-byte bool and takes an extra IInterfaceList. C#
        /// chooses between them by argument count, but each holds its own consecutive slot, so
        /// swapping the two declarations would swap their native targets.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP1,
             [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
             [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        // This method is used to generate a string of name-value pairs that can be
        // used to create an object of the same type with the same properties at a
        // later time, e.g. when copying to the internal clipboard.
        void Export_ToParameters_IPCB_Rule(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        /// <summary>
        /// Export_ToParameters_IPCB_Rule follows the same buffer rules as Export_ToParameters. Its
        /// StringBuilder needs enough capacity set before the call, and the text is copied back
        /// afterwards.
        /// </summary>
        string GetWhatsThisHelpString();

        /// <summary>
        /// The return attribute sits above the comment, yet it still applies to the method below.
        /// The bool here is therefore marshaled as one byte like the others.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        // Highlight all the polygons with the same name as the copper of the pad/via
        bool GetState_HighlightPolygons();
        /// <summary>
        /// HighlightPolygons and CheckBadConnections are the last getter and setter pairs, so they
        /// occupy the final vtable slots. New members can only be appended after them, and only in
        /// step with the native interface.
        /// </summary>
        void SetState_HighlightPolygons(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        // Check Bad connections of the pad/via
        bool GetState_CheckBadConnections();
        void SetState_CheckBadConnections(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
