/*
 * Declares the COM interfaces through which managed code reaches a native PCB object model.
 * IPCB_Net2 covers a single net and IPCB_NetList covers an indexed collection of nets. Both
 * interfaces are IUnknown-based, so the runtime binds each method to a vtable slot by its position
 * in the declaration, and QueryInterface matches each interface by its fixed GUID. IPCB_Net2 lists
 * general primitive state first, then group members, then net-specific members. Marshaling
 * attributes fix the native layout of booleans, interface pointers and text buffers so that both
 * sides agree on widths and ownership.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    // TPCB_Net

    [ComVisible(true), Guid("555DEBC0-26FE-4CFB-A853-5879BD928D04"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Net2 : IPCB_Net
    {
        /// <summary>
        /// Members map to native vtable slots in declaration order, after the three IUnknown slots.
        /// Inserting, removing or reordering any member shifts every later slot, and calls then
        /// land on the wrong native function. .NET COM interop gives an interface no slots for
        /// members inherited from IPCB_Net, so this body must declare every slot the native object
        /// exposes, in native order.
        /// </summary>
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals the bool as a single byte, where zero is false. Without it the marshaler
        /// would use a four-byte Win32 BOOL, so both sides would read and write the wrong width.
        /// Every getter and setter below that carries I1 depends on this.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected(    [MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute(  [MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag(   [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled(             [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct(      [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet(        [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon(    [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent(  [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate( [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension(  [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used(                [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError(            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1(           [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2(           [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3(           [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw(          [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable(            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted(          [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop(            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting(           [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top(       [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom(    [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top(     [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom(  [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top( [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom( [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout(             [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit(       [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline(        [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard(               [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon(             [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent(           [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet(                 [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate(         [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension(          [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview(        [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// Interface passes the board as a COM interface pointer whose type comes from IPCB_Board's
        /// metadata. For interface-typed parameters this is also the default.
        /// </summary>
        void SetState_Board(          [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(                                                TV6_Layer argLayer);
        /// <summary>
        /// Strings returned from a COM interface method default to BSTR. The marshaler copies each
        /// into a managed string and then frees the native one, so callers never release it.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// In restricts marshaling to caller-to-callee, so any change the native side makes to the
        /// text is not copied back.
        /// </summary>
        void SetState_UniqueID(            [In] string argValue);
        /// <summary>
        /// UInt16 limits the index to the range 0 to 65535. The setter takes the same width, and a
        /// larger value would not fit the native field.
        /// </summary>
        UInt16 GetState_Index();
        void SetState_Index(                UInt16 argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(           int argValue);
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        int GetState_ReliefConductorWidth();
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();
        IPCB_Net GetState_Net();
        IPCB_Component GetState_Component();
        IPCB_Polygon GetState_Polygon();
        IPCB_Coordinate GetState_Coordinate();
        IPCB_Dimension GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net(                 IPCB_Net argValue);
        void SetState_Component(           IPCB_Component argValue);
        void SetState_Polygon(             IPCB_Polygon argValue);
        void SetState_Coordinate(          IPCB_Coordinate argValue);
        void SetState_Dimension(           IPCB_Dimension argValue);
        /// <summary>
        /// An IntPtr return gets no reference counting from the marshaler. The caller receives a
        /// bare address with no wrapper that keeps the native object alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangleForSelection();
        TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(                    TAdvPCBFileFormatVersion argVer);
        void MoveByXY(                      Int32 argX, Int32 argY);
        void MoveToXY(                      Int32 argX, Int32 argY);
        void RotateBy(                      Double argngle);
        void FlipXY(                        Int32 argxis, TMirrorOperation argMirrOp);
        void Mirror(                        Int32 argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// LPWStr on a StringBuilder passes a null-terminated UTF-16 buffer that the callee fills
        /// in place, and the marshaler then copies the text back into the builder. The builder's
        /// Capacity must be large enough before the call, because the native side cannot grow the
        /// buffer.
        /// </summary>
        void Export_ToParameters(           [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(              TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper. The caller uses
        /// that wrapper as an IPCB_Primitive.
        /// </summary>
        IPCB_Primitive Replicate();
        /// <summary>
        /// No parameter names cross the boundary, so the eight arguments must keep this exact order
        /// and width. That means a one-byte flag, a 32-bit unsigned value, a float, two 32-bit
        /// ints, and three 4-byte floats.
        /// </summary>
        void SetState_Preview(              [MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, Int32 argz, Int32 argHeight, float argsx, float argsy, float argSZ);
        int GetState_XLocation();
        int GetState_YLocation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PrimitiveLock();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerUsed(            TV6_Layer argL);
        void SetState_XLocation(            Int32 argX);
        void SetState_YLocation(            Int32 argY);
        void SetState_PrimitiveLock(        [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LayerUsed(            TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void FreePrimitives();

        // from IPCB_Group:
        IPCB_Primitive GetPrimitiveAt(      int argI, TObjectId argObjectId);
        int GetPrimitiveCount(              TObjectSet argObjectSet);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();
        void SetState_LayersUsedArray();
        IPCB_GroupIterator GroupIterator_Create();
        /// <summary>
        /// ref passes the address of the caller's variable. The native side can overwrite that
        /// variable, and whatever it writes replaces the caller's reference when the call returns.
        /// </summary>
        void GroupIterator_Destroy( ref IPCB_GroupIterator argIterator);
        void AddPCBObject(                  IPCB_Primitive argPCBObject);
        void RemovePCBObject(               IPCB_Primitive argPCBObject);

        IPCB_Primitive ReplicateWithChildren();

        // IPCB_Net:
        UInt32 GetState_Color();
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ConnectsVisible();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ConnectivelyInvalid();
        int GetState_RoutedLength();
        int GetState_ViaCount();
        int GetState_PinCount();
        IPCB_Primitive Getstate_PadByName( string argPadName);
        IPCB_Primitive Getstate_PadByPinDescription( string argPinDes);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHighlighted();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LoopRemoval();
        /// <summary>
        /// This returns a raw pointer with no reference counting. GetPCBDifferentialPair further
        /// down returns a typed IPCB_DifferentialPair2 wrapper, and SetState_DifferentialPair takes
        /// the same raw IntPtr form back.
        /// </summary>
        IntPtr GetState_DifferentialPair();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDifferentialPair();
        /// <summary>
        /// The enum crosses the boundary as its underlying integer. Its numeric values must
        /// therefore match the native definition.
        /// </summary>
        rt_basic.TLiveHighlightMode GetState_LiveHighlightMode();
        void SetState_Color(                UInt32 argColor);
        void SetState_Name(                 string argName);
        void SetState_ConnectsVisible(      [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// This parameter reaches the native side like any other I1 flag, so true or false is
        /// passed through unchanged.
        /// </summary>
        void SetState_IsHighlighted(        [MarshalAs(UnmanagedType.I1)] bool argDummy);
        void SetState_LoopRemoval(          [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DifferentialPair(     IntPtr argValue);
        void SetState_LiveHighlightMode(    rt_basic.TLiveHighlightMode argValue);
        void Rebuild();
        void HideNetConnects();
        void ShowNetConnects();
        /// <summary>
        /// This member holds a vtable slot like every other member. Deleting the declaration would
        /// shift every method after it.
        /// </summary>
        void DoNotUse_ConnectivelyInValidate_24();
        /// <summary>
        /// CancelGroupWarehouseRegistration and RegisterWithGroupWarehouse take the concrete
        /// IPCB_Pad interface, not IPCB_Primitive. The object passed must therefore expose
        /// IPCB_Pad.
        /// </summary>
        void CancelGroupWarehouseRegistration(  IPCB_Pad argiPad);
        void RegisterWithGroupWarehouse(        IPCB_Pad argiPad);
        IPCB_Group GetLogicalNet();
        void SubnetIndices_Set();
        void SubnetIndices_Reset();
        IPCB_Group GetSubnets();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OverrideColorForDraw();
        void SetState_OverrideColorForDraw( [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_JumpersVisible();
        void SetState_JumpersVisible(       [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A C# long is always 64 bits, so this length and the estimated and signal lengths below
        /// are 64-bit values. GetState_RoutedLength above returns a 32-bit int, and
        /// GetState_RoutedLength64 returns Int64, which is the same type as long.
        /// </summary>
        long GetState_ManhattanLength();
        TNetTopology GetState_Calculated_Topology();
        void SetSelection_PrimitivesInNet(  [MarshalAs(UnmanagedType.I1)] bool argSelected);
        long GetState_EstimatedLength();
        long GetState_SignalLength();
        IPCB_DifferentialPair2 GetPCBDifferentialPair();
        Int64 GetState_RoutedLength64();
        /// <summary>
        /// double is an 8-byte floating-point value on both sides. This applies to both delay
        /// getters.
        /// </summary>
        double GetState_DelayTotal();
        double GetState_SignalDelay();
    }

    // TPCB_NetList

    [ComVisible(true), Guid("BF8AB72F-0E1D-4CD8-8568-9021824602A8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_NetList
    {
        /// <summary>
        /// IPCB_NetList has two vtable slots after IUnknown: the count comes first, then the
        /// indexed lookup. Each net is returned as the base IPCB_Net interface. To reach IPCB_Net2
        /// members, a caller casts the returned wrapper, and the runtime then calls QueryInterface
        /// with IPCB_Net2's GUID, which throws InvalidCastException if the object does not support
        /// it.
        /// </summary>
        int GetCount();
        IPCB_Net GetNetByIndex(int argIndex);
    }
}
