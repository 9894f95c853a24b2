/*
 * Declares the COM-visible, IUnknown-based interface through which managed code reads and changes
 * a board primitive held by native code. It covers the primitive's board and layer, identifier
 * strings, index values, plane and mask settings, links to a net, component, polygon, coordinate
 * and dimension, and many boolean state flags. The runtime builds the vtable from the members in
 * declaration order after IUnknown, so inserting, removing or reordering any member shifts every
 * later slot and sends calls to the wrong native method. Members marked new restate
 * IPCB_Primitive's methods so they hold slots here as well, and the RT15+ extensions follow them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using pcb = RT_PCB;

namespace RT_PCB 
{
    /// <summary>
    /// The Guid is the interface ID the runtime passes to QueryInterface when a native object is
    /// cast to this interface, so it must equal the ID the native side implements.
    /// </summary>
    [Guid("1BEF60A3-FDCA-47CE-9F78-91B63470DFDD")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Embedded : IPCB_Primitive
    {
        /// <summary>
        /// Returns and parameters marked MarshalAs Interface cross as COM interface pointers, which
        /// the runtime wraps on the way out; SetState_Board further down takes a board the same
        /// way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Board GetState_Board();

        /// <summary>
        /// Enum results such as TObjectId and TV6_Layer cross by value, so each enum's underlying
        /// size must match the native type or the value read back is wrong.
        /// </summary>
        pcb.TObjectId GetState_ObjectID();

        // Layer      : TPCBLayer; (ePolygon ePad eViaThruHole eViaBlindBuried eTrack eArc eText eFill eComponentBody eRegion)
        pcb.TV6_Layer GetState_Layer();

        // Selected   : Boolean;
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary>
        /// Every boolean getter and setter in this interface marks its value I1, one byte, instead
        /// of the runtime's wider default; a pair left without the attribute would misread the
        /// value.
        /// </summary>
        void SetState_Selected([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        // IsPreRoute : Boolean;
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        // InSelectionMemory[Index : TSelectionMemoryIndex] : Boolean;
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        /// <summary>
        /// The index goes across as a plain 32-bit int, and this declaration enforces no range, so
        /// keeping within the TSelectionMemoryIndex bounds noted above is up to the caller.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex,[MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        // PadCacheRobotFlag : Boolean;
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        /// <summary>
        /// PadCacheRobotFlag, like the other flags, is written and read through separate calls, so
        /// a setter followed by its getter makes two native round trips.
        /// </summary>
        void SetState_PadCacheRobotFlag([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        // Enabled          : Boolean;
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        void SetState_Enabled([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Enabled_Direct and the five v-suffixed pairs after it are native calls separate from
        /// GetState_Enabled and SetState_Enabled, and each pair takes its own consecutive slots.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Used and DRCError each have a getter and a setter like the flags around them; every
        /// setter here returns void, so a caller sees the effect only by reading back with the
        /// getter.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        void SetState_Used([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        void SetState_DRCError([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// MiscFlag1, MiscFlag2 and MiscFlag3 are three independent pairs with no typed meaning in
        /// this declaration; code using them must agree with the native side on what each one
        /// holds.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        void SetState_MiscFlag1([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        void SetState_MiscFlag2([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        void SetState_MiscFlag3([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        void SetState_EnableDraw([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        void SetState_Moveable([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        void SetState_UserRouted([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        void SetState_TearDrop([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// IsTenting, IsTenting_Top and IsTenting_Bottom are three distinct pairs with their own
        /// slots, and their order here must not change.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        void SetState_IsTenting([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Test point flags come as Top and Bottom pairs, followed by the Assy variants in the same
        /// order: four pairs taking eight consecutive slots.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        void SetState_IsKeepout([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        void SetState_PolygonOutline([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Six In-prefixed pairs run from InBoard to InDimension, twelve slots in all; they carry
        /// only a flag, while GetState_Net and the other interface-typed members further down
        /// exchange objects.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        void SetState_InBoard([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        void SetState_InPolygon([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        void SetState_InComponent([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        void SetState_InNet([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        void SetState_InCoordinate([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        void SetState_InDimension([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// IsElectricalPrim has a getter only, so the value can be read but not set through this
        /// interface.
        /// </summary>
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        // Board          : IPCB_Board;
        void SetState_Board([MarshalAs(UnmanagedType.Interface)]pcb.IPCB_Board argBoard);

        // Layer          : TPCBLayer; (ePolygon ePad eViaThruHole eViaBlindBuried eTrack eArc eText eFill eComponentBody eRegion)
        void SetState_Layer(pcb.TV6_Layer argLayer);

        // ObjectIDString : TPCBString;
        string GetState_ObjectIDString();

        // Identifier     : TPCBString;
        string GetState_Identifier();

        // DescriptorString          : TPCBString; // 2.0
        string GetState_DescriptorString();

        // DetailString        : TPCBString; // 2.1
        string GetState_DetailString();

        // UniqueId   : TPCBString; // 4.1
        string GetState_UniqueId();

        // Handle   : TPCBString; // 4.1
        string GetState_Handle();

        // UniqueId   : AnsiString; // 4.1
        void SetState_UniqueID([In]string argValue);

        // Index       : Word;
        ushort GetState_Index();
        /// <summary>
        /// ushort is 16 bits, matching the Word noted above, so indexes run from 0 to 65535; a
        /// larger int must be cast, and an unchecked cast wraps, turning 65536 into 0.
        /// </summary>
        void SetState_Index(ushort argIndex);

        // UnionIndex  : Integer;
        int GetState_UnionIndex();
        /// <summary>
        /// UnionIndex is a signed 32-bit int, so unlike Index it can carry negative values and
        /// values above 65535.
        /// </summary>
        void SetState_UnionIndex(int argValue);

        // PowerPlaneConnectStyle : TPlaneConnectStyle;
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        // PowerPlaneReliefExpansion : Integer;
        int GetState_ReliefConductorWidth();
        /// <summary>
        /// ReliefEntries through PowerPlaneReliefExpansion, like ReliefConductorWidth and
        /// PowerPlaneConnectStyle before them, are getters with no setter in this interface, so
        /// these plane and mask values are read-only through it.
        /// </summary>
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();

        // Net        : IPCB_Net;
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Net GetState_Net();

        // Component  : IPCB_Component;
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Component GetState_Component();

        // Polygon    : IPCB_Polygon;
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Polygon GetState_Polygon();

        // Coordinate : IPCB_Coordinate;
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Coordinate GetState_Coordinate();

        // Dimension  : IPCB_Dimension;
        [return: MarshalAs(UnmanagedType.Interface)]
        pcb.IPCB_Dimension GetState_Dimension();

        // ViewableObjectID  : TViewableObjectID;
        pcb.TViewableObjectID GetState_ViewableObjectID();

        // Net        : IPCB_Net;
        void SetState_Net([MarshalAs(UnmanagedType.Interface)]IPCB_Net argValue);

        // Component  : IPCB_Component;
        void SetState_Component([MarshalAs(UnmanagedType.Interface)]IPCB_Component argValue);

        // Polygon    : IPCB_Polygon;
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]IPCB_Polygon argValue);

        // Coordinate : IPCB_Coordinate;
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]IPCB_Coordinate argValue);

        // Dimension  : IPCB_Dimension;
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]IPCB_Dimension argValue);

        // Methods
        // I_ObjectAddress().
        new System.IntPtr I_ObjectAddress();

        // BoundingRectangle : TCoordRect;
        new Basic.TCoordRect BoundingRectangle();
        /// <summary>
        /// TCoordRect comes back by value, so its field layout must match the native record; the
        /// three bounding rectangle calls are separate slots kept in this order.
        /// </summary>
        new Basic.TCoordRect BoundingRectangleForSelection();
        /// <summary>
        /// BoundingRectangleForPainting follows ForSelection, and both restate IPCB_Primitive
        /// members so that they keep slots in this interface.
        /// </summary>
        new Basic.TCoordRect BoundingRectangleForPainting();

        // IsHidden : Boolean;
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsHidden();

        //-function    IsFreePrimitive     : Boolean;
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsFreePrimitive();

        // IsSaveable(ver : TAdvPCBFileFormatVersion) : Boolean;
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsSaveable(pcb.TAdvPCBFileFormatVersion argVer);

        // MoveByXY(dX : TCoord; dY : TCoord);
        new void MoveByXY(int argX, int argY);
        // MoveToXY(X : TCoord; Y : TCoord);
        new void MoveToXY(int argX, int argY);

        // RotateBy(angle : TAngle);
        new void RotateBy(double argngle);

        // FlipXY(axis : TMirrorAxis; MirrOp : TMirrorOperation);
        new void FlipXY(int argxis, pcb.TMirrorOperation argMirrOp);

        // Mirror(axis : TMirrorAxis; MirrOp : TMirrorOperation);
        new void Mirror(int argxis, pcb.TMirrorOperation argMirrOp);

        // SwapLayerPairs
        new void SwapLayerPairs();

        // GraphicallyInvalidate;
        new void GraphicallyInvalidate();

        // BeginModify;
        new void BeginModify();

        // EndModify;
        new void EndModify();

        // CancelModify;
        new void CancelModify();

        // Export_ToParameters(aParams : WideString);
        new void Export_ToParameters([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)]System.Text.StringBuilder argParams);

        // RequiredParamterSpace : Integer;
        new int RequiredParamterSpace();

        // Extensions RT15+
        void SetState_V7Layer(Basic.TV7_Layer argL);
        /// <summary>
        /// The V7 layer pair is declared setter first; that is its slot order, so swapping the two
        /// lines would swap the native calls.
        /// </summary>
        Basic.TV7_Layer GetState_V7Layer();
        /// <summary>
        /// BoundingRectangleChildren is an RT15+ addition declared without new, and it also returns
        /// TCoordRect by value.
        /// </summary>
        Basic.TCoordRect BoundingRectangleChildren();

        // ->Replicate : IPCB_Primitive; unsafe
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments cross by value in this order: a one-byte bool, a uint, a float, two
        /// ints and three floats. Native code reads them by position, so changing a type or the
        /// order misaligns every argument after it.
        /// </summary>
        void SetState_Preview(
            [MarshalAs(UnmanagedType.I1)]bool argEnable,
            uint argColor,
            float argOpacity,
            int argz,
            int argHeight,
            float argsx,
            float argsy,
            float argSZ);
        /// <summary>
        /// Plain string returns and parameters here carry no MarshalAs, so the runtime uses its COM
        /// default, BSTR; the Name and Description pairs are declared getters first, then setters.
        /// </summary>
        string GetState_Name();
        string GetState_Description();
        void SetState_Name(string argValue);
        /// <summary>
        /// SetState_Description comes last, so any member appended after it leaves every existing
        /// slot in place.
        /// </summary>
        void SetState_Description(string argValue);
    }
}
