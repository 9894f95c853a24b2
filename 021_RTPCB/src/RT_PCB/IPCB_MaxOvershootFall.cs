#pragma warning disable CS1591

namespace RT_PCB
{
    /// <summary>
    /// ComVisible exposes the interface to COM. The Guid is the identity that QueryInterface
    /// matches, so changing it stops existing callers from finding the interface.
    /// InterfaceIsIUnknown gives a plain vtable with no IDispatch slots, so callers bind by slot
    /// position and not by name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("3C8B496B-4AA0-4BF8-9E8A-C45DDDD46684")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MaxOvershootFall : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// UnmanagedType.Interface passes the board as a raw COM interface pointer instead of a
        /// variant or dispatch wrapper. Each interface-typed return and parameter below that
        /// carries this attribute is marshaled the same way.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board  GetState_Board();
        /// <summary>
        /// The object id and layer come back as plain values of their enumerated or struct types,
        /// with no extra marshaling attribute, so their native size must match the managed type
        /// exactly.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte, where zero is false and any nonzero
        /// byte is true. Without the attribute, the COM default would use a wider boolean, and the
        /// two sides would read different sizes from the same slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// The setter takes the same one-byte bool as its getter. A getter and setter pair like
        /// this fills two adjacent vtable slots, so inserting a member between them moves every
        /// later slot.
        /// </summary>
        void SetState_Selected(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argb);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argb);
        /// <summary>
        /// The selection-memory index is a plain int, and the interface puts no range on it. Any
        /// bounds on which indexes are valid belong to the implementing object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        /// <summary>
        /// Like every flag pair in this run, the pad cache flag is a one-byte bool getter followed
        /// by its setter.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);

        /// <summary>
        /// Enabled, Enabled_Direct and the five Enabled_v variants below each have their own getter
        /// and setter slots. Nothing in these declarations links their values, so setting one is
        /// not shown to change any other.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);

        /// <summary>
        /// Used and DRCError are independent one-byte flags with separate setters. Each one is read
        /// and written on its own.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);

        /// <summary>
        /// The three MiscFlag pairs are numbered one to three and carry no further meaning in their
        /// signatures.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        /// <summary>
        /// The tenting flags come as three pairs: a general one, a top one and a bottom one. The
        /// declarations do not say whether the general flag is derived from the other two.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        /// <summary>
        /// The test point flags are split by side, top and bottom, for both plain and assembly test
        /// points, which gives four independent pairs.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        /// <summary>
        /// The In* flags are separate booleans from the object-returning getters and setters
        /// further down, such as GetState_Net and SetState_Net. The signatures alone do not keep
        /// the two in step.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// The board is passed in as a raw interface pointer, the same way GetState_Board returns
        /// it.
        /// </summary>
        void SetState_Board(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Board argBoard);
        /// <summary>
        /// The layer setter uses TV6_Layer. SetState_V7Layer further down takes Basic.TV7_Layer, so
        /// the two layer types have separate slots.
        /// </summary>
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// A string return with no MarshalAs uses the COM default of a BSTR. The marshaler turns it
        /// into a managed string and frees the native copy.
        /// </summary>
        string GetState_ObjectIDString();
        
        string GetState_Identifier(); // WideString in Delphi

        string GetState_DescriptorString();
        string GetState_DetailString();

        string GetState_UniqueId(); // WideString in Delphi

        string GetState_Handle();

        /// <summary>
        /// The InAttribute marks the unique id as input only, so the string is marshaled to the
        /// callee and nothing is copied back.
        /// </summary>
        void SetState_UniqueID(// WideString
            [System.Runtime.InteropServices.InAttribute()]
            string argValue);

        /// <summary>
        /// The index is a ushort, limited to 0 through 65535. The union index below is a signed
        /// int, so the two values use different ranges.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);
        /// <summary>
        /// The power plane and relief values are read-only here. There are only getters, all
        /// returning int except the connect style enum.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        int GetState_ReliefConductorWidth();
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();
        
        /// <summary>
        /// Net, component, polygon, coordinate and dimension each come back as interface pointers,
        /// one getter per owner kind. Each has a matching setter after GetState_ViewableObjectID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();

        /// <summary>
        /// The viewable object id comes back by value as TViewableObjectID, separate from the
        /// TObjectId that GetState_ObjectID returns.
        /// </summary>
        TViewableObjectID GetState_ViewableObjectID();

        /// <summary>
        /// The owner setters take interface pointers in the same order as the getters: net,
        /// component, polygon, coordinate, dimension.
        /// </summary>
        void SetState_Net(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Net argValue);
        void SetState_Component(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Component argValue);
        void SetState_Polygon(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Polygon argValue);
        void SetState_Coordinate(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Coordinate argValue);
        void SetState_Dimension(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Dimension argValue);
        
        /// <summary>
        /// The address comes back as IntPtr, which is pointer-sized on the running platform: four
        /// bytes in a 32-bit process and eight in a 64-bit one.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        /// <summary>
        /// The bounding rectangles come back by value as Basic.TCoordRect structs. There are
        /// separate slots for selection, painting and, further down, children.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();
        /// <summary>
        /// Whether the object can be saved is asked per file format version, given as
        /// TAdvPCBFileFormatVersion.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// MoveByXY and MoveToXY share the same two-int signature and differ only by slot. Passing
        /// arguments to the wrong one compiles without error.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The rotation amount is a double, while the move offsets and the mirror position are
        /// ints.
        /// </summary>
        void RotateBy(double argngle);
        /// <summary>
        /// FlipXY and Mirror have the same parameter list: an int position followed by a
        /// TMirrorOperation.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify take no arguments and return nothing. Any
        /// pairing among them is kept by the implementing object, since nothing in the signatures
        /// ties a Begin to its End or Cancel.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is marshaled as a wide-character buffer whose size comes from the
        /// builder's capacity. The callee writes into that buffer, so set the capacity before the
        /// call; text beyond it cannot be returned.
        /// </summary>
        void Export_ToParameters(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            System.Text.StringBuilder argParams);
        /// <summary>
        /// RequiredParamterSpace returns an int. The declarations do not connect it to the buffer
        /// capacity that Export_ToParameters needs.
        /// </summary>
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        
        /// <summary>
        /// Replicate returns the result as an IPCB_Primitive interface pointer, not as this rule
        /// interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        // Preview methods
        void SetState_Preview(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool     argEnable,
            uint     argColor,
            float    argOpacity,
            int      argz,
            int      argHeight,
            float    argsx,
            float    argsy,
            float    argSZ);

        // IRule:
        // Scope expression strings
        string GetState_Scope1Expression(); // WideString in Delphi
        /// <summary>
        /// The second scope expression has its own getter and setter, parallel to the first, and
        /// both are BSTR strings.
        /// </summary>
        string GetState_Scope2Expression(); // WideString in Delphi

        // Kind of Rule : enumarated values
        TRuleKind GetState_RuleKind();
        /// <summary>
        /// Net scope and layer kind come back as enums, TNetScope and TRuleLayerKind, with matching
        /// setters declared after the scope expression setters.
        /// </summary>
        TNetScope GetState_NetScope();
        TRuleLayerKind GetState_LayerKind();

        // Rule comment string
        string GetState_Comment();
        /// <summary>
        /// The name and comment getters return BSTR strings. Their setters take a string with no
        /// InAttribute, which for strings still means input only.
        /// </summary>
        string GetState_Name();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        // defined as logical document
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();

        // Protocol for setting specific rule property

        void SetState_Scope1Expression(
            // WideString
            [System.Runtime.InteropServices.InAttribute()]
            string argValue
        );
        /// <summary>
        /// Like the first scope setter, this one marks the string as input only with InAttribute.
        /// </summary>
        void SetState_Scope2Expression(
            // WideString
            [System.Runtime.InteropServices.InAttribute()]
            string argValue
        );
        /// <summary>
        /// The rule kind, net scope and layer kind setters take their enums by value, in the same
        /// order as the getters above.
        /// </summary>
        void SetState_RuleKind(TRuleKind argValue);
        void SetState_NetScope(TNetScope argValue);
        void SetState_LayerKind(TRuleLayerKind argValue);
        /// <summary>
        /// Strings are input only by default, so SetState_Comment and SetState_Name pass text one
        /// way, just like the InAttribute setters.
        /// </summary>
        void SetState_Comment(string argValue);
        void SetState_Name(string argValue);

        /// <summary>
        /// The DRC enabled and logical document setters use the same one-byte boolean as their
        /// getters.
        /// </summary>
        void SetState_DRCEnabled(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);
        void SetState_DefinedByLogicalDocument(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool argValue);

        /// <summary>
        /// Priority is a ushort, limited to 0 through 65535, and has no setter in this interface.
        /// </summary>
        ushort Priority();

        /// <summary>
        /// ScopeKindIsValid takes a TScopeKind and returns a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        /// <summary>
        /// Scope1Includes and Scope2Includes each test one primitive, passed as an interface
        /// pointer, against one of the two scopes.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope1Includes(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Scope2Includes(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP);
        /// <summary>
        /// NetScopeMatches takes two primitives. It shares its two-pointer signature with
        /// CheckBinaryScope, and the one-pointer CheckUnaryScope follows after it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetScopeMatches(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckBinaryScope(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP2);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckUnaryScope(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP);

        // DRC violation support
        int GetState_CollisionExpansion();
        /// <summary>
        /// The data summary, short descriptor and scope descriptor getters all return BSTR strings
        /// and take no arguments.
        /// </summary>
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        /// <summary>
        /// The violation descriptor is built from the IPCB_Violation passed in as an interface
        /// pointer.
        /// </summary>
        string GetState_ViolationDescriptorString(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Violation argV);

        /// <summary>
        /// The two ActualCheck overloads fill two consecutive slots in this order. This one returns
        /// a single IPCB_Violation pointer, and C# picks between the two by parameter count.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP2);

        /// <summary>
        /// The three-argument overload returns a one-byte bool and takes an rt_basic.IInterfaceList
        /// pointer as its last argument, after the two primitives.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ActualCheck(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP1,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IPCB_Primitive argP2,
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            rt_basic.IInterfaceList argViolations);

        /// <summary>
        /// IsUnary returns a one-byte bool and takes no arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsUnary();

        /// <summary>
        /// Like Export_ToParameters, this writes wide characters into a buffer sized from the
        /// StringBuilder's capacity, so the capacity must be set before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            System.Text.StringBuilder argParams);

        /// <summary>
        /// The help string comes back as a BSTR, and the caller needs no argument to get it.
        /// </summary>
        string GetWhatsThisHelpString();
        /// <summary>
        /// The maximum is an eight-byte double in both directions, with no marshaling attribute.
        /// The interface does not enforce any range or unit on it.
        /// </summary>
        double GetState_Maximum();
        void SetState_Maximum(double argValue);
    }
}
