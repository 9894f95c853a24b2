/*
 * Declares the COM contract through which managed code drives a signal-stimulus rule object that
 * lives on the native side. It covers object state flags, board links, geometry and edit calls,
 * rule scope and check methods, and the stimulus kind, level and timing values. Because the
 * interface is IUnknown-based, each method is a vtable slot taken in declaration order.
 * Base-interface members are not included in a derived interface's vtable under .NET interop, so
 * they are declared again here. The whole sequence must match the native layout exactly: adding,
 * removing or reordering any member shifts every later slot.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID that QueryInterface is asked for when a native object is cast
    /// to this type. Changing it makes those casts fail even if every method is unchanged.
    /// </summary>
    [ComVisible(true), Guid("2A7C596E-BAE5-4FC7-B8DF-1C44FE9D265F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SignalStimulus : IPCB_Rule, IPCB_Primitive
    {
        /// <summary>
        /// Interface-typed returns come back as COM interface pointers that the runtime wraps in
        /// callable wrappers. Comparing two returned boards by managed reference may therefore not
        /// mean they are the same native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 marshals the bool as a single byte. Without it, a COM interface method would use the
        /// two-byte VARIANT_BOOL, and the native side would read or write the wrong width. Every
        /// bool in this interface carries the same attribute for that reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected(
            [MarshalAs(UnmanagedType.I1)] bool argb
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute(
            [MarshalAs(UnmanagedType.I1)] bool argb
        );
        /// <summary>
        /// The selection-memory index is passed as a plain 32-bit int, and nothing on the managed
        /// side checks its range before the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex,
          [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag(
            [MarshalAs(UnmanagedType.I1)] bool argValue
       );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        /// <summary>
        /// Enabled and Enabled_Direct are separate slots with their own getters and setters.
        /// Calling one does not go through the other on the managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct(
      [MarshalAs(UnmanagedType.I1)] bool argValue
    );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon(
          [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent(
          [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet(
          [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate(
          [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview(
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// IsElectricalPrim has no setter, so the slot after its getter is SetState_Board. A setter
        /// inserted here would move every member below it.
        /// </summary>
        void SetState_Board(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard
        );
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// Strings with no MarshalAs attribute use the COM default, BSTR, in both directions. The
        /// marshaller frees returned BSTRs after copying them into managed strings.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// The In attribute only states the default direction for a string parameter. Edits made by
        /// the callee are not copied back.
        /// </summary>
        void SetState_UniqueID(
            [In] string argValue
        );
        /// <summary>
        /// The index is a 16-bit unsigned value, so values above 65535 cannot be passed or
        /// returned.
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
        IPCB_Polygon  GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate  GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension  GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue
        );
        void SetState_Component(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue
        );
        void SetState_Polygon(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue
        );
        void SetState_Coordinate(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue
        );
        void SetState_Dimension(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue
        );
        /// <summary>
        /// The address comes back as a raw IntPtr with no AddRef, so holding it does not keep the
        /// native object alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// TCoordRect is returned by value as a struct. Its field layout has to match the native
        /// rectangle for the copied coordinates to land in the right fields.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion  argVer);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation  argMirrOp);
        void Mirror(int argxis, TMirrorOperation  argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marked LPWStr is marshalled as a caller-allocated wide-character buffer
        /// that is copied back after the call. Its Capacity therefore limits how much text the
        /// callee can write into it.
        /// </summary>
        void Export_ToParameters(
            [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder   argParams
        );
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// Replicate returns the result through the primitive interface. Getting the stimulus
        /// members back on the copy needs a cast, which performs a QueryInterface for this
        /// interface's Guid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// The eight arguments are pushed in this order with these widths. The bool is one byte,
        /// the color is an unsigned 32-bit value, and the floats are 32-bit singles rather than
        /// doubles. Changing any type here changes the native call's argument layout.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable,
                              uint argColor,
                              float argOpacity,
                              int argz,
                              int argHeight,
                              float argsx,
                              float argsy,
                              float argSZ
                             );
        /// <summary>
        /// The two scope expressions are separate string properties. Scope1Includes and
        /// Scope2Includes take a primitive and return a one-byte bool for each scope in turn.
        /// </summary>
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
        void SetState_Scope1Expression(
            [In] string argValue
            );
        void SetState_Scope2Expression(
            [In] string argValue  
            );
        /// <summary>
        /// Enum parameters cross the boundary as their underlying integer value. The native side
        /// receives whatever number is passed, including values with no named member.
        /// </summary>
        void SetState_RuleKind(TRuleKind argValue);
        void SetState_NetScope(TNetScope argValue);
        void SetState_LayerKind(TRuleLayerKind argValue);
        void SetState_Comment(string argValue);
        void SetState_Name(string argValue);
        void SetState_DRCEnabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue
            );
        void SetState_DefinedByLogicalDocument(
            [MarshalAs(UnmanagedType.I1)] bool argValue
            );
        /// <summary>
        /// Priority returns a 16-bit unsigned value, so it cannot be negative.
        /// </summary>
        ushort Priority();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP
            );
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes(
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP
            );
        /// <summary>
        /// NetScopeMatches and CheckBinaryScope each take two primitives in a fixed argument order.
        /// Swapping them changes which one the callee treats as the first operand.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches(
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2
            );
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope(
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2
            );
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope(
              [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP
            );
        int GetState_CollisionExpansion();
        string GetState_DataSummaryString();
        string GetState_ShortDescriptorString();
        string GetState_ScopeDescriptorString();
        string GetState_ViolationDescriptorString(
             [MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV
            );

        /// <summary>
        /// The two ActualCheck overloads share a name in C#, but each takes its own vtable slot in
        /// the order written. The first returns a single violation interface. The second fills the
        /// supplied interface list and returns a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck(
                [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
                [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2
            );
        /// <summary>
        /// The violation list is passed as an interface pointer, so items the callee adds to it are
        /// visible to the caller after the call without any copy-back step.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck(
                [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1,
                [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2,
                [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations
            );
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// This is a distinct slot from Export_ToParameters above and takes the same kind of
        /// wide-character buffer. The same capacity rule applies.
        /// </summary>
        void Export_ToParameters_IPCB_Rule(
            [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams
            );
        string GetWhatsThisHelpString();
        /// <summary>
        /// The stimulus kind and signal level are enums passed as integers. Start, stop and period
        /// times are 64-bit doubles with no unit or range enforced on the managed side.
        /// </summary>
        TStimulusType GetState_Kind();
        TSignalLevel GetState_Level();
        double GetState_StartTime();
        double GetState_StopTime();
        double GetState_PeriodTime();
        void SetState_Kind(TStimulusType argValue);
        void SetState_Level(TSignalLevel argValue);
        /// <summary>
        /// Each time has its own setter. Nothing in this declaration ties start, stop and period
        /// together, so any ordering between them is not checked before the call.
        /// </summary>
        void SetState_StartTime(double argValue);
        void SetState_StopTime(double argValue);
        void SetState_PeriodTime(double argValue);
        /// <summary>
        /// The file name goes across as a BSTR. The method returns void, so any failure can only
        /// surface as a COM error raised as an exception.
        /// </summary>
        void Export_ToStmFile(string argFilename);
    }
}
