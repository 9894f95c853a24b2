/*
 * Declares the COM view of a native differential pair, a board primitive that carries a name plus
 * a positive and a negative net. Most members are get/set pairs for primitive state: selection and
 * routing flags, enable flags scoped to owning objects, membership flags, power plane and mask
 * values, and links to owners. Geometry edits, modify calls, parameter export and replication
 * follow, with the pair's name, net and reroute members last. Calls go through the native vtable
 * in declaration order, so reordering, inserting or removing members shifts every later slot.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These fully qualified attributes do the same job as the short forms in the dielectric
    /// interfaces. The GUID must match the one the native object answers to.
    /// </summary>
    [System.Runtime.InteropServices.Guid("9600882E-3E1F-4BA3-82A7-94D96B49730C"),
     System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     System.Runtime.InteropServices.ComVisible(true)]
    public interface IPCB_DifferentialPair : IPCB_Primitive {
        #region // extra properties
        // The Board owning this object.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        // Layer
        new TV6_Layer GetState_Layer();
        #endregion

        #region // flags
        /// <summary>
        /// The new modifier hides any inherited member of the same signature. The declaration is
        /// repeated so the call gets a slot in this interface's own vtable, which the runtime
        /// builds from declared members only.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        new bool GetState_Selected();

        new void SetState_Selected([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argb);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// The flag is read per argIndex, and the setter takes the same index first, then the
        /// value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Seven enable flags follow: the plain one, a _Direct one, and five that the comments
        /// scope to net, polygon, component, coordinate and dimension. Each flag has its own getter
        /// and setter slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        // for the net it is connected to.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        // for the polygon it is attached to.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        // for the component it is attached to.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        // for the coordinate object it is attached to.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        // for the dimension object it is attached to.
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// MiscFlag1 to MiscFlag3 are plain one-byte bools, and this interface gives them no
        /// meaning.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Tenting has top and bottom variants as separate pairs, and so do the test point and
        /// assembly test point flags below.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The six In* flags cover board, polygon, component, net, coordinate and dimension, and
        /// each is a writable one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// IsElectricalPrim has no setter here, unlike every flag above it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        #endregion

        #region // properties
        /// <summary>
        /// These are the setters for GetState_Board and GetState_Layer at the top. They sit apart
        /// from their getters in vtable order, and moving them would shift the slots that follow.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer([In] TV6_Layer argLayer);

        /// <summary>
        /// A BStr return is allocated on the native side; the marshaler copies it into a managed
        /// string and frees the native BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ObjectIDString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Identifier();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DetailString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        /// <summary>
        /// GetState_Handle and SetState_UniqueID carry no MarshalAs, so they use the COM interop
        /// default for strings, which is also a BSTR.
        /// </summary>
        string GetState_Handle();

        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so it ranges from 0 to 65535, while UnionIndex
        /// below is a signed 32-bit int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U2)]
        ushort GetState_Index();

        void SetState_Index([MarshalAs(UnmanagedType.U2)] ushort argIndex);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_UnionIndex();

        void SetState_UnionIndex([MarshalAs(UnmanagedType.I4)] int argValue);
        #endregion

        #region // power plane related state
        /// <summary>
        /// This region declares only getters, so these power plane and mask values cannot be
        /// written through this interface.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_ReliefConductorWidth();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_ReliefEntries();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_ReliefAirGap();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PasteMaskExpansion();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_SolderMaskExpansion();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PowerPlaneClearance();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PowerPlaneReliefExpansion();
        #endregion

        #region // dependent state

        /// <summary>
        /// Each owner link comes back as a COM interface that the runtime wraps for managed use.
        /// The matching setter further down takes the same interface type.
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

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        #endregion

        /// <summary>
        /// The native object's address comes back as a raw IntPtr that the runtime does not track,
        /// so it stays meaningful only while that object lives.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// The three bounding rectangles return Basic.TCoordRect values for general extent,
        /// selection and painting; BoundingRectangleChildren further down is a separate slot.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// Coordinates are passed as signed 32-bit ints, while RotateBy takes its angle as a
        /// double.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        /// <summary>
        /// FlipXY and Mirror share one signature: an int axis and a TMirrorOperation.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify are three separate calls, and the interface
        /// itself enforces no pairing or order between them.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is marshaled as a caller-allocated wide-character buffer. Its Capacity
        /// must be set before the call, because the native side writes into that space and cannot
        /// grow it. RequiredParamterSpace returns an int the caller can read first.
        /// </summary>
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        int RequiredParamterSpace();

        /// <summary>
        /// The V7 layer accessors use Basic.TV7_Layer and sit apart from the V6 layer getter near
        /// the top.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate returns the copy typed as IPCB_Primitive, not as IPCB_DifferentialPair.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Only the enable flag is marshaled as one byte. The rest pass in their plain forms: a
        /// uint color, float opacity and scale values, and int values for the other arguments.
        /// </summary>
        void SetState_Preview([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight,
                              float argsx, float argsy, float argSZ);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();

        /// <summary>
        /// The positive and negative nets return as IPCB_Net and are set through the matching pair
        /// below; GetState_Net earlier is a separate slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_PositiveNet();

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_NegativeNet();

        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_GatherControl();

        /// <summary>
        /// The name is passed as a BSTR by the interop default, matching the explicit BStr return
        /// of GetState_Name.
        /// </summary>
        void SetState_Name(string argValue);

        void SetState_PositiveNet([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_NegativeNet([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_GatherControl([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Reroute holds the last slot. Inserting a member anywhere above it would shift every
        /// following slot out of line with the native object.
        /// </summary>
        void Reroute();
    }
}
