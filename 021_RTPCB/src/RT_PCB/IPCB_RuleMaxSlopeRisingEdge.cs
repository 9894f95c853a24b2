/*
 * Declares the managed view of a COM interface through which .NET code reads and changes one
 * max-slope rising-edge rule object that lives on the native side. The interface holds no state of
 * its own: every call goes through the native object's vtable, so the position of each member, not
 * its name, decides which native function runs. The members fall into primitive state and
 * operations, then rule scope and checking, then the two slope accessors at the end. Marshalling
 * attributes on parameters and return values fix the binary form the native functions expect, so
 * changing a type or attribute changes the call's layout.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using rt_basic;
using Microsoft.Win32;


namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface identifier the runtime asks the native object for, so changing it
    /// asks for a different interface. InterfaceIsIUnknown lays out the vtable as the three
    /// IUnknown slots followed by these members in declaration order, with no IDispatch slots.
    /// Inserting, removing or reordering a member therefore shifts every later slot. COM interop
    /// does not merge inherited interface members into this vtable, which is why the members of
    /// IPCB_Rule and IPCB_Primitive are declared again here in the order native code expects.
    /// </summary>
    [Guid ("2B5AA7EA-E066-4E8D-B025-E67ADAE87CAA")]
    [ComVisible(true)]
    [InterfaceType( System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown )]
    public interface IPCB_RuleMaxSlopeRisingEdge : RT_PCB.IPCB_Rule, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// UnmanagedType.Interface passes the board back as a COM interface pointer, which the
        /// runtime wraps for managed use.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// Returned by value, so the managed TObjectId definition must have the same size and
        /// layout as the native value for the call to read the right bytes.
        /// </summary>
        global::RT_PCB.TObjectId GetState_ObjectID();
        global::RT_PCB.TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 makes the flag a single byte instead of the four-byte BOOL that a bool
        /// marshals to by default. The native function must use the same one-byte boolean, and this
        /// applies to every I1-marked bool in the interface.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// Setters sit in the slot right after their getter, so a getter and setter pair moves
        /// together if either is moved.
        /// </summary>
        void SetState_Selected([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argb);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argb);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(System.Int32  argIndex);
        void SetState_InSelectionMemory(global::System.Int32 argIndex, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// The plain, _Direct and v-suffixed Enabled flags are separate getter and setter slots.
        /// Any link between their values is kept by the native object, not by this declaration.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool  GetState_Enabled_vNet();
        void SetState_Enabled_vNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool  GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool  GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool  GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool  GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// The flags from here to InDimension follow the same pattern as above: a one-byte getter
        /// followed by a one-byte setter, each in its own slot.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// IsElectricalPrim has a getter but no setter in this interface, so managed code can only
        /// read it.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// The board is passed in as an interface pointer. SetState_Layer below takes the older
        /// TV6_Layer value, while SetState_V7Layer later in the interface takes the Basic
        /// TV7_Layer, and the two occupy different slots.
        /// </summary>
        void SetState_Board( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void SetState_Layer(global::RT_PCB.TV6_Layer argLayer);
        /// <summary>
        /// A string return without MarshalAs uses the COM default of BSTR. The marshaller copies it
        /// into a System.String and frees the native BSTR, so the caller has nothing to release.
        /// </summary>
        global::System.String GetState_ObjectIDString();
        global::System.String GetState_Identifier();
        global::System.String GetState_DescriptorString();
        global::System.String GetState_DetailString();
        global::System.String GetState_UniqueId();
        global::System.String GetState_Handle();
        /// <summary>
        /// [In] limits marshalling to the inbound direction. The setter name uses "UniqueID" while
        /// the getter uses "UniqueId", but only the slot position matters to the call.
        /// </summary>
        void SetState_UniqueID([global::System.Runtime.InteropServices.In] global::System.String argValue);
        /// <summary>
        /// The index is a 16-bit unsigned value, so only 0 through 65535 can be passed or returned.
        /// </summary>
        global::System.UInt16 GetState_Index();
        void SetState_Index(global::System.UInt16 argIndex);
        /// <summary>
        /// Unlike Index, UnionIndex is a signed 32-bit value with its own getter and setter pair.
        /// </summary>
        global::System.Int32 GetState_UnionIndex();
        void SetState_UnionIndex(global::System.Int32 argValue);
        /// <summary>
        /// The plane connect style and the relief, mask and plane values that follow are read-only
        /// through this interface, since no matching setters are declared.
        /// </summary>
        global::RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        global::System.Int32 GetState_ReliefConductorWidth();
        global::System.Int32 GetState_ReliefEntries();
        global::System.Int32 GetState_ReliefAirGap();
        global::System.Int32 GetState_PasteMaskExpansion();
        global::System.Int32 GetState_SolderMaskExpansion();
        global::System.Int32 GetState_PowerPlaneClearance();
        global::System.Int32 GetState_PowerPlaneReliefExpansion();
        /// <summary>
        /// Each of these accessors returns the related net, component, polygon, coordinate or
        /// dimension as an interface pointer. The matching setters after GetState_ViewableObjectID
        /// take the same interface types.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Net GetState_Net();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Component GetState_Component();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Polygon GetState_Polygon();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Coordinate GetState_Coordinate();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();
        global::RT_PCB.TViewableObjectID GetState_ViewableObjectID();
        /// <summary>
        /// The setters pass interface pointers in the same order as the getters above: net,
        /// component, polygon, coordinate, dimension.
        /// </summary>
        void SetState_Net([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);
        void SetState_Component([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
        void SetState_Polygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
        void SetState_Coordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
        void SetState_Dimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);

        // IPCB_Primitive Methods
        global::System.IntPtr I_ObjectAddress();
        /// <summary>
        /// The three bounding-rectangle calls are distinct slots that each return a Basic
        /// TCoordRect by value, so that struct's managed layout must match the native rectangle.
        /// </summary>
        global::Basic.TCoordRect BoundingRectangle();
        global::Basic.TCoordRect BoundingRectangleForSelection();
        global::Basic.TCoordRect BoundingRectangleForPainting();
        /// <summary>
        /// IsHidden, IsFreePrimitive and IsSaveable return one-byte booleans. IsSaveable also takes
        /// a file-format version value.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(global::RT_PCB.TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Both move calls take a pair of Int32 values, X first and then Y. Swapping the parameter
        /// order would still run but would pass each value into the other's position.
        /// </summary>
        void MoveByXY(global::System.Int32 argX, global::System.Int32 argY);
        void MoveToXY(global::System.Int32 argX, global::System.Int32 argY);
        /// <summary>
        /// The rotation amount is a Double, unlike the Int32 values the move and flip calls take.
        /// </summary>
        void RotateBy(global::System.Double argngle);
        /// <summary>
        /// FlipXY and Mirror have identical parameter lists but occupy separate slots, so they
        /// reach different native functions even though C# sees the same signature shape.
        /// </summary>
        void FlipXY(global::System.Int32 argxis, global::RT_PCB.TMirrorOperation argMirrOp);
        void Mirror(global::System.Int32 argxis, global::RT_PCB.TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify are three independent slots. This declaration
        /// does not enforce any calling order among them.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshalled as LPWStr hands native code a UTF-16 buffer sized from the
        /// builder's capacity. The native side writes a null-terminated string into it, which is
        /// copied back on return, so the capacity must be set large enough before the call.
        /// </summary>
        void Export_ToParameters([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// The member name is used as it stands. Renaming it in C# would not change which native
        /// function is called, because binding is by slot position.
        /// </summary>
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        global::Basic.TV7_Layer GetState_V7Layer();
        global::Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// Replicate returns the new object typed as IPCB_Primitive. Reaching the rule-specific
        /// members requires casting it to this interface, which triggers a QueryInterface for the
        /// GUID above.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate();
        /// <summary>
        /// All eight parameters are matched by position and type: a one-byte bool, a UInt32, a
        /// Single, two ints and three Singles. Mixing up the Singles and ints would change the
        /// stack layout the native function reads.
        /// </summary>
        void SetState_Preview([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argEnable, global::System.UInt32 argColor, global::System.Single argOpacity, 
            int argz, int argHeight, global::System.Single argsx, global::System.Single argsy, global::System.Single argSZ);

        // IPCB_Rule Methods
        global::System.String GetState_Scope1Expression();
        /// <summary>
        /// Scope expressions travel as BSTR strings. Scope2 is read and written separately from
        /// Scope1, and Scope1's getter sits in the slot just before this one.
        /// </summary>
        global::System.String GetState_Scope2Expression();
        global::RT_PCB.TRuleKind GetState_RuleKind();
        global::RT_PCB.TNetScope GetState_NetScope();
        global::RT_PCB.TRuleLayerKind GetState_LayerKind();
        global::System.String GetState_Comment();
        global::System.String GetState_Name();
        /// <summary>
        /// DRCEnabled and DefinedByLogicalDocument are one-byte flags, each with a matching setter
        /// further down.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();
        /// <summary>
        /// The two scope setters mark their string explicitly as [In], while SetState_Comment and
        /// SetState_Name below rely on the default. A string parameter marshals inbound either way.
        /// </summary>
        void SetState_Scope1Expression([global::System.Runtime.InteropServices.In] global::System.String argValue);
        void SetState_Scope2Expression([global::System.Runtime.InteropServices.In] global::System.String argValue);
        void SetState_RuleKind(global::RT_PCB.TRuleKind argValue);
        void SetState_NetScope(global::RT_PCB.TNetScope argValue);
        void SetState_LayerKind(global::RT_PCB.TRuleLayerKind argValue);
        void SetState_Comment(global::System.String argValue);
        void SetState_Name(global::System.String argValue);
        void SetState_DRCEnabled([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        void SetState_DefinedByLogicalDocument([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// Priority is returned as an unsigned 16-bit value and has no setter in this interface.
        /// </summary>
        global::System.UInt16 Priority();
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(global::RT_PCB.TScopeKind argScopeKind);
        /// <summary>
        /// Scope1Includes and Scope2Includes each take a single primitive as an interface pointer
        /// and return a one-byte boolean.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        /// <summary>
        /// NetScopeMatches, CheckBinaryScope and the first ActualCheck take the two primitives in
        /// the same argument order. Swapping them changes which object the native code treats as
        /// the first.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        /// <summary>
        /// CheckUnaryScope takes a single primitive, in contrast to the two-argument
        /// CheckBinaryScope above.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
        /// <summary>
        /// GetState_CollisionExpansion returns a plain Int32, and the descriptor strings after it
        /// come back as BSTRs.
        /// </summary>
        int GetState_CollisionExpansion();
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        /// <summary>
        /// The violation is passed in as an interface pointer, and the description comes back as a
        /// BSTR.
        /// </summary>
        string GetState_ViolationDescriptorString([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Violation argV);
        /// <summary>
        /// The two ActualCheck overloads are separate vtable slots. C# tells them apart by
        /// parameter list, while COM calls them only by position. This one returns a violation
        /// interface pointer.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Violation ActualCheck([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2);
        /// <summary>
        /// This overload also takes an IInterfaceList to receive violations and returns a one-byte
        /// boolean. It must stay after the two-argument overload to keep both slots in place.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP2, 
            [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        /// <summary>
        /// IsUnary is another one-byte flag with no setter.
        /// </summary>
        [return : global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// This export has the same parameter list as the primitive's Export_ToParameters. A C#
        /// interface cannot hold two methods with the same name and signature, so it needs its own
        /// name, but it marshals its buffer the same LPWStr way.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// The help text comes back as a BSTR, converted and freed by the marshaller like the other
        /// string returns.
        /// </summary>
        string GetWhatsThisHelpString();

        // IPCB_RuleMaxSlopeRisingEdge-specific Methods
        global::System.Double GetState_MaxSlope();
        /// <summary>
        /// The max-slope getter and setter are the only members specific to this rule and take the
        /// last two slots. Both pass a Double, and nothing here limits its range.
        /// </summary>
        void SetState_MaxSlope(System.Double argValue);
    }
}
