/*
 * Declares the managed side of a native COM interface for a net object, letting .NET code read and
 * change its flags, layer, links to owning objects, geometry, drawing options and net-level data
 * such as name, colour, pin and via counts. No member has a managed body: each call goes through
 * the runtime's wrapper to one vtable slot of the native object, so the order of declarations, not
 * the names, decides which native function runs. COM interop does not carry inherited methods into
 * a derived interface's vtable, so every callable member must be declared here in slot order.
 * Inserting, removing or reordering a line shifts every later call onto the wrong native function.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface identifier the runtime asks the native object for when a wrapper
    /// is cast to this interface. InterfaceIsIUnknown means the slots follow the three IUnknown
    /// slots directly, with no IDispatch slots, so late binding by name is not available.
    /// </summary>
    [GuidAttribute("0AA5A07F-E67B-4623-AA0B-02DBE82E048A"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown), ComVisibleAttribute(true)]
    public interface IPCB_Net : IPCB_Group, IPCB_Primitive
    {
        /// <summary>
        /// An interface return becomes a runtime-callable wrapper that holds a COM reference to the
        /// native object; a null native pointer comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 passes the bool as one byte. Without it the COM default, a two-byte
        /// VARIANT_BOOL with true as -1, would be used, and the native side would read or write the
        /// wrong width. Every bool in this interface carries the same attribute for that reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// The index picks one of several selection-memory flags; nothing on the managed side
        /// checks its range, so any int reaches native code as it is.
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
        /// Passing a wrapper hands its underlying native interface pointer to the native object; a
        /// managed object that is not a COM wrapper would be exposed through a runtime-made COM
        /// callable wrapper instead.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// With no MarshalAs, strings in a COM interface are marshaled as BSTR; for a returned
        /// string the runtime copies it into a managed string and frees the native BSTR.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] makes the string travel one way only, so nothing the native side does to the buffer
        /// is copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is a 16-bit unsigned value, 0 to 65535, and its width must match the native
        /// slot or the following arguments would be misread.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        /// <summary>
        /// These relief, expansion and clearance values are plain 32-bit ints; marshaling does no
        /// unit conversion, so they arrive exactly as the native side stores them.
        /// </summary>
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
        IPCB_Polygon GetState_Polygon();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();

        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// An IntPtr return is a raw address with no reference counting; it stays meaningful only
        /// while the native object lives, and the garbage collector does not track it.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// TCoordRect is returned by value, so its managed field layout must match the native
        /// record exactly for the coordinates to come back right.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// The angle is a double, passed as a 64-bit floating value, unlike the int coordinates of
        /// the move methods above.
        /// </summary>
        void RotateBy(double argngle);

        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// LPWStr marshals the StringBuilder as a wide-character buffer that native code writes
        /// into and the runtime copies back; its capacity limits how much can be returned, so it
        /// must be sized before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// All eight values travel by value in this exact order; swapping two parameters of the
        /// same type, such as the float scale arguments, would compile and still send the values to
        /// the wrong native parameters.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        int GetState_XLocation();

        int GetState_YLocation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PrimitiveLock();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerUsed(TV6_Layer argL);

        void SetState_XLocation(int argX);

        void SetState_YLocation(int argY);

        void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);

        void FreePrimitives();

        /// <summary>
        /// The returned wrapper is typed only as IPCB_Primitive; casting it to a more specific
        /// interface makes the runtime call QueryInterface, and an unsupported cast throws
        /// InvalidCastException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

        int GetPrimitiveCount(TObjectSet argObjectSet);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();

        void SetState_LayersUsedArray();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();

        /// <summary>
        /// ref lets the native side replace the caller's variable, so after the call it may no
        /// longer hold the iterator that was passed in.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

        /// <summary>
        /// Both calls pass the child's native pointer; the native object decides what ownership
        /// follows, and this interface keeps no managed list of children.
        /// </summary>
        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive ReplicateWithChildren();

        /// <summary>
        /// The colour is passed as an unsigned 32-bit value with no conversion, so its byte packing
        /// is whatever the native side uses.
        /// </summary>
        uint GetState_Color();

        string GetState_Name();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ConnectsVisible();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ConnectivelyInvalid();

        int GetState_RoutedLength();

        int GetState_ViaCount();

        int GetState_PinCount();

        /// <summary>
        /// Both lookups send their key as a BSTR and return a wrapper typed only as IPCB_Primitive,
        /// so a caller needing pad members must cast, with the same QueryInterface rule as
        /// GetPrimitiveAt.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Getstate_PadByName(string argPadName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Getstate_PadByPinDescription(string argPinDes);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHighlighted();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LoopRemoval();

        /// <summary>
        /// The differential pair travels as a raw IntPtr, not as an interface, so no COM reference
        /// is taken on it and the managed side cannot call anything on it through this declaration.
        /// </summary>
        IntPtr GetState_DifferentialPair();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDifferentialPair();

        /// <summary>
        /// The mode enum is declared in rt_basic; its underlying size must match what the native
        /// slot expects.
        /// </summary>
        rt_basic.TLiveHighlightMode GetState_LiveHighlightMode();

        void SetState_Color(uint argColor);

        void SetState_Name(string argName);

        void SetState_ConnectsVisible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The setter takes a bool like the other flag setters, under the parameter name argDummy.
        /// </summary>
        void SetState_IsHighlighted([MarshalAs(UnmanagedType.I1)] bool argDummy);

        void SetState_LoopRemoval([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DifferentialPair(IntPtr argValue);

        void SetState_LiveHighlightMode(rt_basic.TLiveHighlightMode argValue);

        void Rebuild();

        void HideNetConnects();

        void ShowNetConnects();

        /// <summary>
        /// Even if never called, this declaration must stay, since it keeps every later member at
        /// its vtable position.
        /// </summary>
        void DoNotUse_ConnectivelyInValidate_24();

        void CancelGroupWarehouseRegistration([MarshalAs(UnmanagedType.Interface)] IPCB_Pad argiPad);

        void RegisterWithGroupWarehouse([MarshalAs(UnmanagedType.Interface)] IPCB_Pad argiPad);

        /// <summary>
        /// Both methods return the generic IPCB_Group interface, so callers needing net members
        /// must cast the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Group GetLogicalNet();

        void SubnetIndices_Set();

        void SubnetIndices_Reset();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Group GetSubnets();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OverrideColorForDraw();

        void SetState_OverrideColorForDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// As the last declaration it occupies the final slot; new members must be added after it,
        /// and only if the native vtable has matching slots there.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_JumpersVisible();

        void SetState_JumpersVisible([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
