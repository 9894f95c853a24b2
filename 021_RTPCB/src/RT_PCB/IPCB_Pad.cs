/*
 * Declares the COM interface for a pad primitive. Most GetState_ getters are paired with SetState_
 * setters, covering flags, links to board, net, component, polygon, coordinate and dimension,
 * location, rotation, per-layer and top, middle and bottom sizes and shapes, and hole geometry and
 * tolerances. Alongside these sit move, rotate, flip, mirror and layer-pair swap calls, bounding
 * rectangles, begin, end and cancel modify calls, parameter export, and cache and size-shape
 * validation calls. Members bind by vtable position, and each attribute fixes the byte layout both
 * sides must share.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID used to ask an object for this interface. Changing it, or
    /// changing the member order below, breaks callers bound to the existing layout, since
    /// IUnknown-based slots are matched by position, not by name.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5F55EFB5-AC7E-487A-95B1-6E1BEBA0C11F")]
    public interface IPCB_Pad : IPCB_Primitive
    {
        /// <summary>
        /// Interface marshalling passes a COM interface pointer typed as IPCB_Board. SetState_Board
        /// further down takes the same type in the other direction.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// A one-byte bool where nonzero reads as true. The I1 attribute must match what the
        /// implementation writes, since the COM default would read two bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The int picks a selection-memory slot, and SetState_InSelectionMemory takes the same
        /// index. The shown code sets no range on it.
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
        /// <summary>
        /// Enabled and its Direct, vNet, vPolygon, vComponent, vCoordinate and vDimension variants
        /// are seven separate getter-setter pairs. The interface itself defines no link between
        /// them.
        /// </summary>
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
        /// This flag has a getter only; no matching setter is declared in this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// The board and layer setters sit after the flag block, far from their getters at the top.
        /// Their slot order, not their grouping, is what must be kept.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// Unattributed string returns use the COM interop default, BSTR. The marshaller copies
        /// each into a managed string and frees the native one.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] restates the default direction for a string argument, so the value goes only to the
        /// implementation.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is an unsigned 16-bit value, 0 to 65535, while UnionIndex below is a signed
        /// 32-bit int.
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
        /// These five getters return related objects as interface pointers. The five setters that
        /// follow take the same types in the same order.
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
        /// The address comes back as a plain pointer-sized number, and interop applies no reference
        /// counting or lifetime handling to an IntPtr.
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
        /// <summary>
        /// Coordinates, offsets and the mirror axis argument here are signed 32-bit ints.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder crosses as a null-terminated UTF-16 buffer whose size comes from its
        /// capacity and is copied back afterwards. The caller must therefore size it before the
        /// call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        /// <summary>
        /// Layer is exposed twice: as TV6_Layer through GetState_Layer and SetState_Layer, and as
        /// TV7_Layer through this pair.
        /// </summary>
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Arguments marshal by position. The bool passes as one byte, the colour as an unsigned
        /// 32-bit int, the opacity and the three trailing values as 4-byte floats, and z and height
        /// as ints.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        int GetState_XLocation();
        int GetState_YLocation();
        void SetState_XLocation(int argX);
        void SetState_YLocation(int argY);
        string GetState_PinDescriptorString();
        /// <summary>
        /// Plane connection is asked and set per TV6_Layer, with both calls taking the layer they
        /// apply to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsConnectedToPlane(TV6_Layer argLayer);
        void SetState_IsConnectedToPlane(TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);
        TPadMode GetState_Mode();
        void SetState_Mode(TPadMode argMode);
        /// <summary>
        /// Per-layer size and shape queries take a TV7_Layer. The plane, offset, width and on-layer
        /// bounding-rectangle calls further down take a TV6_Layer, so callers may need both layer
        /// IDs.
        /// </summary>
        int GetState_XSizeOnLayer(TV7_Layer argL);
        int GetState_YSizeOnLayer(TV7_Layer argL);
        TShape GetState_ShapeOnLayer(TV7_Layer argL);
        /// <summary>
        /// The Stack variants have setters further down, but the plain per-layer XSize, YSize and
        /// Shape getters above do not.
        /// </summary>
        int GetState_XStackSizeOnLayer(TV7_Layer argL);
        int GetState_YStackSizeOnLayer(TV7_Layer argL);
        TShape GetState_StackShapeOnLayer(TV7_Layer argL);
        /// <summary>
        /// Top, middle and bottom sizes and shapes form nine getters here and nine setters further
        /// down. The setter block lists bottom, middle, top, the reverse of the getters, and both
        /// orders are part of the layout.
        /// </summary>
        int GetState_TopXSize();
        int GetState_TopYSize();
        TShape GetState_TopShape();
        int GetState_BotXSize();
        int GetState_BotYSize();
        TShape GetState_BotShape();
        int GetState_MidXSize();
        int GetState_MidYSize();
        TShape GetState_MidShape();
        string GetState_SwapID_Pad();
        string GetState_SwapID_Part();
        string GetState_SwappedPadName();
        int GetState_OwnerPart_ID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Plated();
        void SetState_BotShape(TShape argValue);
        void SetState_BotXSize(int argValue);
        void SetState_BotYSize(int argValue);
        void SetState_MidShape(TShape argValue);
        void SetState_MidXSize(int argValue);
        void SetState_MidYSize(int argValue);
        void SetState_TopShape(TShape argValue);
        void SetState_TopXSize(int argValue);
        void SetState_TopYSize(int argValue);
        void SetState_XStackSizeOnLayer(TV7_Layer argL, int argValue);
        void SetState_YStackSizeOnLayer(TV7_Layer argL, int argValue);
        void SetState_StackShapeOnLayer(TV7_Layer argL, TShape argValue);
        void SetState_SwapID_Pad(string argValue);
        void SetState_SwapID_Part(string argValue);
        void SetState_SwappedPadName(string argValue);
        void SetState_OwnerPart_ID(int argValue);
        void SetState_Plated([MarshalAs(UnmanagedType.I1)] bool argValue);
        int GetState_HoleSize();
        void SetState_HoleSize(int argValue);
        /// <summary>
        /// Rotation and HoleRotation are doubles passed as 8-byte floating point. RotateBy and
        /// RotateAroundXY also take a double angle.
        /// </summary>
        double GetState_Rotation();
        void SetState_Rotation(double argValue);
        string GetState_Name();
        void SetState_Name(string argValue);
        int GetState_WidthOnLayer(TV6_Layer argL);
        TV7_PadCache GetState_Cache();
        void SetState_Cache(TV7_PadCache argValue);
        /// <summary>
        /// Drill type, hole type, hole width, per-layer pad offsets and hole rotation come as six
        /// getters followed by six setters in the same order.
        /// </summary>
        TExtendedDrillType GetState_DrillType();
        TExtendedHoleType GetState_HoleType();
        int GetState_HoleWidth();
        int GetState_XPadOffsetOnLayer(TV6_Layer argL);
        int GetState_YPadOffsetOnLayer(TV6_Layer argL);
        double GetState_HoleRotation();
        void SetState_DrillType(TExtendedDrillType argDrillType);
        void SetState_HoleType(TExtendedHoleType argHoleType);
        void SetState_HoleWidth(int argHoleWidth);
        void SetState_XPadOffsetOnLayer(TV6_Layer argL, int argXOffset);
        void SetState_YPadOffsetOnLayer(TV6_Layer argL, int argYOffset);
        void SetState_HoleRotation(double argHRotation);
        TCoordRect BoundingRectangleOnLayer(TV6_Layer argLayer);
        void RotateAroundXY(int argX, int argY, double argngle);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsPadStack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSurfaceMount();
        TPlaneConnectionStyle PlaneConnectionStyleForLayer(TV6_Layer argLayer);
        void InvalidateSizeShape();
        void ValidateSizeShape();
        void ReValidateSizeShape();
        void UpdateCache();
        void InvalidateCache();
        int GetState_JumperID();
        void SetState_JumperID(int argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVirtualPin();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator DefinitionLayerIterator();
        void ClearStackSizeAndShapes();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SolderMaskExpansionFromHoleEdge();
        void SetState_SolderMaskExpansionFromHoleEdge([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// This query is declared apart from the stored GetState_ flag above it and has no setter.
        /// Both return a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SolderMaskExpansionFromHoleEdgeWithRule();
        /// <summary>
        /// Positive and negative hole tolerances are separate signed ints, each with its own
        /// setter. The code puts no sign or range rule on either.
        /// </summary>
        int GetState_HolePositiveTolerance();
        void SetState_HolePositiveTolerance(int argValue);
        int GetState_HoleNegativeTolerance();
        void SetState_HoleNegativeTolerance(int argValue);
        /// <summary>
        /// The template link is read-only here: an interface return with no setter, in the last
        /// slot of the vtable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplateLink GetState_TemplateLink();
    }
}
