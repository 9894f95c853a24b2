/*
 * Declares the COM interface through which managed code drives a native from-to object, a pair of
 * named pads on a net, next to the generic primitive state that board objects expose. Each call
 * goes straight through the interface's vtable to the native implementation, so the declaration
 * order of the methods, not their names, decides which native routine runs. Most state comes as
 * GetState_ and SetState_ pairs that read or write one property per call. The members at the end
 * add pad names, a net name, pad and net objects and a routed length.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// ComVisible with InterfaceIsIUnknown gives a plain IUnknown-based vtable: the three IUnknown
    /// slots, then the methods below in the order written. Inheriting IPCB_Primitive adds no slots
    /// to this vtable, so only the methods declared here are callable through it. Inserting,
    /// removing or reordering any declaration shifts every later slot and binds calls to the wrong
    /// native routine. The Guid must equal the identifier the native object answers to when it is
    /// cast to this interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2C079373-C9D7-4E07-89A3-60AD3C3E7202")]
    public interface IPCB_FromTo : IPCB_Primitive
    {
        /// <summary>
        /// Returned interface pointers are wrapped for managed use, and a null native pointer comes
        /// back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the flag as a single byte instead of the wider boolean types
        /// the marshaller would otherwise use for COM. Every boolean return and parameter in this
        /// interface is marked the same way, and the width has to match what the native side reads
        /// and writes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// Unlike the other flag pairs, these take an index as well as the flag, so the state is
        /// read and written per index rather than as one value.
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
        /// IsElectricalPrim has a getter only; no matching setter exists in this vtable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// String returns carry no MarshalAs, so the COM default applies: each comes back as a BSTR
        /// that the marshaller copies into a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] passes the id to the native side only; nothing changed there is copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// Index is a 16-bit unsigned value (0 to 65535), while UnionIndex below is a 32-bit signed
        /// int.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        /// <summary>
        /// The plane, relief and mask values are read-only here, and each int is handed back as the
        /// native side gives it, with no unit conversion in this layer.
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
        /// The getters for the net, component, polygon, coordinate and dimension and the SetState_
        /// setters for them further down occupy separate vtable slots.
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

        /// <summary>
        ///  Get the memory address for the object
        /// </summary>
        /// <returns>IntPtr</returns>
        System.IntPtr I_ObjectAddress();

        /// <summary>
        /// Three bounding rectangles are offered, for general use, for selection and for painting,
        /// each a Basic.TCoordRect struct returned by value.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        /// <summary>
        ///  Free primitives are primitives that aren't inside a polygon,
        ///  Component or Union, i.e. they don't have a primitive parent
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The file-format version goes in by value, and the answer comes back as a one-byte flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        /// <summary>
        ///  Move the object
        /// </summary>
        void MoveByXY(int argX, int argY);

        /// <summary>
        ///  Move to coordinates
        /// </summary>
        void MoveToXY(int argX, int argY);

        /// <summary>
        ///  Rotate the object
        /// </summary>
        /// <param name="argngle">Angle in degrees</param>
        void RotateBy(double argngle);

        /// <summary>
        ///  Flip the object on x or y axis
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        /// <summary>
        ///  Mirror the object on x or y axis
        /// </summary>
        void Mirror(int argxis, TMirrorOperation argMirrOp);

        /// <summary>
        ///  Swap the top and bottom layers pairs
        /// </summary>
        void SwapLayerPairs();

        /// <summary>
        ///  Graphically invalidates the object.
        /// </summary>
        void GraphicallyInvalidate();

        /// <summary>
        ///  Turn off graphical drawing of the object.
        /// </summary>
        void BeginModify();

        /// <summary>
        ///  Turn on graphical drawing of the object.
        /// </summary>
        void EndModify();

        /// <summary>
        ///  Undo setting properties for an existing object.
        /// </summary>
        void CancelModify();

        /// <summary>
        ///  Export the object to a TParameterList object
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// Export_ToParameters above marshals its StringBuilder as a wide-character buffer sized by
        /// the builder's capacity, so the builder needs room for the whole text before that call.
        /// This getter sits next to it in the vtable and takes no arguments.
        /// </summary>
        int RequiredParamterSpace();
        /// <summary>
        /// These V7 layer accessors use Basic.TV7_Layer, a different type from the TV6_Layer used
        /// by GetState_Layer and SetState_Layer earlier on.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        ///  Duplicates the object
        /// </summary>
        /// <returns>IPCB_Primitive Object</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        ///  Creates the preview outline/shadow display
        /// </summary>
        /// <param name="argEnable">Yes/No </param>
        /// <param name="argColor">Color</param>
        /// <param name="argOpacity">Opacity</param>
        /// <param name="argHeight">Height</param>
        void SetState_Preview(
            [MarshalAs(UnmanagedType.I1)] bool argEnable,
            uint argColor,
            float argOpacity,
            int argz,
            int argHeight,
            float argsx,
            float argsy,
            float argSZ);
        /// <summary>
        /// Pad and net names travel as strings, BSTRs by default. GetNet, GetFromPad and GetToPad
        /// return interface objects through separate calls.
        /// </summary>
        string GetState_FromPad();
        string GetState_ToPad();
        string GetState_NetName();
        void SetState_FromPad(string argValue);
        void SetState_ToPad(string argValue);
        void SetState_NetName(string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetNet();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Pad GetFromPad();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Pad GetToPad();
        /// <summary>
        /// The routed length is a plain int, and this interface states no unit for it.
        /// </summary>
        int GetState_RoutedLength();
    }
}
