/*
 * Declares the COM view of a differential-pair routing rule object as an IUnknown-based interface,
 * which managed and native code find by the GUID below. Callers read and write its state through
 * GetState_/SetState_ pairs. The interface also holds editing and geometry calls, rule-scope and
 * check calls, and gap and width values for each layer and for each layer within a stack. The
 * interface keeps no state of its own, so each call goes straight to the object behind the
 * interface pointer. Because the layout is IUnknown-based, every member's slot follows its
 * position in the declaration, so members must not be reordered, removed or inserted in the
 * middle.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface identity used by QueryInterface, so changing it breaks lookup for
    /// any caller built against the current value. InterfaceIsIUnknown gives a plain vtable with no
    /// IDispatch slots, so the interface offers no late-bound access by member name.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("80F9A031-24B8-4171-B488-D7AEE5B7DF1C")]
    public interface IPCB_DifferentialPairsRoutingRule : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// With an IUnknown-based interface, .NET does not place the members of the inherited
        /// interfaces IPCB_Rule and IPCB_Primitive in this interface's vtable. Every slot the
        /// object answers through this GUID therefore has to be declared here, in its native order,
        /// starting with this entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        
        TObjectId GetState_ObjectID();
        
        TV6_Layer GetState_Layer();
        
        /// <summary>
        /// MarshalAs I1 passes the flag as one byte. Without it, the COM default for bool is a
        /// two-byte VARIANT_BOOL, and the two sides would read and write different widths. Every
        /// boolean in this interface carries the attribute, and any added boolean needs it too.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// A getter and its setter fill two separate vtable slots. Swapping two pairs that share a
        /// signature would still compile, but it would call the wrong property.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        
        /// <summary>
        /// The selection-memory flag is indexed by a 32-bit argIndex. Nothing on this side checks
        /// its range; the object behind the pointer decides which indexes are valid.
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
        /// This flag has no matching setter, so it can only be read through this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        
        /// <summary>
        /// MarshalAs Interface hands the board over as an IPCB_Board pointer, not as a bare
        /// IUnknown or IDispatch, so the receiver gets the interface it expects without querying
        /// for it.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        
        void SetState_Layer(TV6_Layer argLayer);
        
        
        /// <summary>
        /// Strings without a MarshalAs attribute use the COM default, a BSTR, which the marshaler
        /// copies into a managed string and then frees. The argStackID parameters further down
        /// state the same BStr form explicitly.
        /// </summary>
        string GetState_ObjectIDString();
        
        string GetState_Identifier();
        
        string GetState_DescriptorString();
        
        string GetState_DetailString();
        
        string GetState_UniqueId();
        
        string GetState_Handle();
        
        /// <summary>
        /// [In] marks the string as input only, so nothing the callee writes into it is copied back
        /// into the caller's string.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        
        /// <summary>
        /// The index is a 16-bit unsigned value in the range 0 to 65535. An int outside that range
        /// must be checked before the call, because an unchecked cast wraps: an int holding 65536
        /// becomes 0, and one holding 65537 becomes 1.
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
        
        /// <summary>
        /// Returned interface pointers arrive as runtime-callable wrappers, and a null pointer
        /// comes back as null. Test the result before calling through it.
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
        /// Each setter passes its owner as a pointer to its own declared interface type, in the
        /// same way as SetState_Board.
        /// </summary>
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        
        /// <summary>
        /// The address comes back as a bare IntPtr, with no marshaling and no reference taken. The
        /// runtime does not keep the object alive because of this value, so the address is usable
        /// only while the caller still holds the interface.
        /// </summary>
        IntPtr I_ObjectAddress ( );

        /// <summary>
        /// The rectangle is returned by value as a struct, so the field layout of Basic.TCoordRect
        /// has to match the native rectangle exactly.
        /// </summary>
        Basic.TCoordRect BoundingRectangle ( );

        Basic.TCoordRect BoundingRectangleForSelection ( );

        Basic.TCoordRect BoundingRectangleForPainting ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable (TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// Coordinates pass through as plain 32-bit ints, with no unit conversion on this side.
        /// </summary>
        void MoveByXY (int argX, int argY);

        void MoveToXY (int argX, int argY);

        void RotateBy (double argngle);

        void FlipXY (int argxis, TMirrorOperation argMirrOp);

        void Mirror (int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs ( );

        void GraphicallyInvalidate ( );

        void BeginModify ( );

        void EndModify ( );

        void CancelModify ( );

        /// <summary>
        /// The StringBuilder is marshaled as a wide-character buffer sized to its current capacity.
        /// The callee fills that buffer and the marshaler copies it back, and the buffer is not
        /// grown during the call. The caller therefore has to give the StringBuilder enough
        /// capacity beforehand, or the text cannot fit.
        /// </summary>
        void Export_ToParameters ([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace ( );

        void SetState_V7Layer (Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer ( );

        Basic.TCoordRect BoundingRectangleChildren ( );

        /// <summary>
        /// The copy comes back typed as IPCB_Primitive. Casting it to this interface runs
        /// QueryInterface for the GUID above, and that cast fails if the copy does not support this
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate ( );

        /// <summary>
        /// All eight arguments are positional, with no defaults. argColor is an unsigned 32-bit
        /// value, and the float arguments are single precision, so a literal such as 0.5 has to be
        /// written as 0.5f.
        /// </summary>
        void SetState_Preview ([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        string GetState_Scope1Expression ( );

        string GetState_Scope2Expression ( );

        TRuleKind GetState_RuleKind ( );

        TNetScope GetState_NetScope ( );

        TRuleLayerKind GetState_LayerKind ( );

        string GetState_Comment ( );

        string GetState_Name ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCEnabled ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument ( );

        void SetState_Scope1Expression ([In] string argValue);

        void SetState_Scope2Expression ([In] string argValue);

        void SetState_RuleKind (TRuleKind argValue);

        void SetState_NetScope (TNetScope argValue);

        void SetState_LayerKind (TRuleLayerKind argValue);

        void SetState_Comment (string argValue);

        void SetState_Name (string argValue);

        void SetState_DRCEnabled ([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DefinedByLogicalDocument ([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Priority is a 16-bit unsigned value, so it ranges from 0 to 65535.
        /// </summary>
        ushort Priority ( );

        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid (TScopeKind argScopeKind);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        int GetState_CollisionExpansion ( );

        string GetState_DataSummaryString ( );

        string GetState_ShortDescriptorString ( );

        string GetState_ScopeDescriptorString ( );

        string GetState_ViolationDescriptorString ([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);

        /// <summary>
        /// The two ActualCheck overloads fill two separate vtable slots, in this order. C# picks
        /// between them by argument count. The three-argument form takes an rt_basic.IInterfaceList
        /// and returns a flag instead of a single violation object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck ([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary ( );

        /// <summary>
        /// This export follows the same buffer rule as Export_ToParameters: the StringBuilder's
        /// capacity must be set before the call.
        /// </summary>
        void Export_ToParameters_IPCB_Rule ([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        string GetWhatsThisHelpString ( );

        /// <summary>
        /// [In] on a layer passed by value only restates the default direction; the value is copied
        /// into the call either way.
        /// </summary>
        int GetState_MaxGap ([In] Basic.TV7_Layer argL);

        int GetState_MinGap ([In] Basic.TV7_Layer argL);

        int GetState_PreferedGap ([In] Basic.TV7_Layer argL);

        /// <summary>
        /// Unlike the gap values around it, the uncoupled length takes no layer argument, so this
        /// interface exposes a single value for the whole rule.
        /// </summary>
        int GetState_MaxUncoupledLength ( );

        void SetState_MaxGap ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_MinGap ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_PreferedGap ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_MaxUncoupledLength (int argValue);

        int GetState_MaxWidth ([In] Basic.TV7_Layer argL);

        int GetState_MinWidth ([In] Basic.TV7_Layer argL);

        int GetState_PreferedWidth ([In] Basic.TV7_Layer argL);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ImpedanceDriven ( );

        /// <summary>
        /// Impedance limits are passed as doubles, while widths and gaps above are ints, so no
        /// integer rounding applies to them on this side.
        /// </summary>
        double GetState_MinImpedance ( );

        double GetState_MaxImpedance ( );

        double GetState_FavoredImpedance ( );

        void SetState_MaxWidth ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_MinWidth ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_PreferedWidth ([In] Basic.TV7_Layer argL, int argValue);

        void SetState_ImpedanceDriven ([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MinImpedance (double argValue);

        void SetState_MaxImpedance (double argValue);

        void SetState_FavoredImpedance (double argValue);

        /// <summary>
        /// The profile ID is a BSTR string by default, and its setter carries no [In] attribute.
        /// Even so, a managed string is not changed by the call.
        /// </summary>
        string GetState_ImpedanceProfileId ( );

        void SetState_ImpedanceProfileId (string argValue);

        void Invalidate ( );

        /// <summary>
        /// The stack-qualified variants add argStackID as an explicit BSTR, so each read is keyed
        /// by both the layer and the stack ID. The plain versions above take only the layer.
        /// </summary>
        int GetState_MaxWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        int GetState_MinWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        int GetState_PreferedWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        int GetState_MaxGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        int GetState_MinGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        int GetState_PreferedGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID);

        /// <summary>
        /// The stack-qualified setters list gaps first and widths second, the reverse of the
        /// getters above. The slot order must be kept exactly as written, even though it breaks the
        /// pattern.
        /// </summary>
        void SetState_MaxGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);

        void SetState_MinGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);

        void SetState_PreferedGapAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);

        void SetState_MaxWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);

        void SetState_MinWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);

        void SetState_PreferedWidthAtSubStack ([In] Basic.TV7_Layer argL, [MarshalAs(UnmanagedType.BStr)] string argStackID, int argValue);
    }
}
