/*
 * Declares the COM binding through which managed code drives a native library footprint object.
 * Through it, callers read and write that object's state flags, location, layers and links to a
 * net, component, polygon, coordinate or dimension. They can also move, rotate, flip and mirror
 * the object, walk and edit its child primitives through a group iterator, and copy, replicate or
 * save it to a file. Every call is dispatched through an IUnknown-based vtable, so each method's
 * slot is fixed by its position in this declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID the runtime asks the native object for when a pointer is cast
    /// to this type. InterfaceIsIUnknown gives early-bound vtable calls with no IDispatch, so
    /// inserting, removing or reordering any member shifts every later slot. In COM interop a
    /// derived interface's vtable holds only the members it declares itself, which is why the base
    /// interfaces' members are declared again here in the native order.
    /// </summary>
    [ComVisible(true)]
    [Guid("D57A2339-B82E-43BE-9483-F34B8C928D15")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_LibComponent : IPCB_Group, IPCB_Primitive
    {
        /// <summary>
        /// MarshalAs Interface makes the runtime wrap the returned native pointer in a
        /// runtime-callable wrapper typed as IPCB_Board.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte rather than the default four-byte Win32
        /// BOOL; dropping it would make the runtime read or write three extra bytes. This holds for
        /// every bool below that carries the same attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// argIndex is passed through unchanged, so the native object decides which selection
        /// memory slots are valid.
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
        /// Interface parameters are passed as native interface pointers taken from the wrapper of
        /// the argument.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// With only [In], the string travels one way as a BSTR, the default for strings in COM
        /// interface methods. Returned strings such as those above are BSTRs that the marshaller
        /// frees after copying them into managed strings.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is an unsigned 16-bit value, so it covers 0 to 65535.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        /// <summary>
        /// The relief, expansion and clearance getters that follow return plain ints in the host's
        /// own units.
        /// </summary>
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
        /// The returned IntPtr is a raw native address. It is neither reference-counted nor tracked
        /// by the garbage collector, so it is only meaningful while the object itself is alive.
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
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The angle travels as a double; the native side defines its units.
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
        /// A StringBuilder marshalled as LPWStr is handed over as a buffer sized to the builder's
        /// current capacity. The caller must therefore give the builder enough capacity before the
        /// call, because the native side writes into that fixed buffer.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// The eight arguments are passed by value in exactly this order and with these types: a
        /// one-byte enable flag, a uint colour, a float opacity, two ints and three floats.
        /// Changing any type or position breaks the native call frame.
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
        /// Children are reached by an integer index together with an object ID; GetPrimitiveCount
        /// takes an object set instead. Both the valid index range and the meaning of the filter
        /// are decided by the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
        int GetPrimitiveCount(TObjectSet argObjectSet);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();
        void SetState_LayersUsedArray();
        /// <summary>
        /// The iterator is a separate native object that walks this group's children.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();
        /// <summary>
        /// The iterator is passed by ref, so it is marshalled in and out. After the call the
        /// caller's variable holds whatever interface pointer the native side left in it.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive ReplicateWithChildren();
        string GetState_Pattern();
        int GetState_Height();
        string GetState_Description();
        string GetState_ItemGUID();
        string GetState_ItemRevisionGUID();
        void SetState_Pattern(string argValue);
        void SetState_Height(int argValue);
        void SetState_Description(string argValue);
        void SetState_ItemGUID(string argValue);
        void SetState_ItemRevisionGUID(string argValue);
        void TransferAllPrimitivesBackFromBoard();
        void TransferAllPrimitivesOntoBoard();
        /// <summary>
        /// The address is passed as a BSTR.
        /// </summary>
        void SaveToFile([MarshalAs(UnmanagedType.BStr)]string argVFSAddress);
        /// <summary>
        /// [In] sends the target pointer one way; argCopyMode is passed by value as the TCopyMode
        /// enum.
        /// </summary>
        void CopyTo([MarshalAs(UnmanagedType.Interface), In] IPCB_LibComponent argP, TCopyMode argCopyMode);
        /// <summary>
        /// Returning object marshalled as Interface yields a wrapper with no specific interface
        /// type, so the caller must cast it to whatever interface it needs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object ReleasableInterface();
    }
}
