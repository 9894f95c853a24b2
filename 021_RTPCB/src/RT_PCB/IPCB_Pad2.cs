/*
 * Declares, as a COM interface bound through IUnknown, the calls managed code can make on a native
 * pad object. These cover flag getters and setters, links to its board, net, component and other
 * owners, geometry and per-layer size, shape, hole and mask values, and the modify, move and
 * bounding-box operations. Each member is one vtable slot in declaration order, so the native
 * object must expose the same slots in the same order. Get and Set pairs are separate methods
 * rather than properties, and each pair reads and writes the same native state.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Under COM interop the Guid is the IID used in QueryInterface when a native object is cast to
    /// this interface. InterfaceIsIUnknown makes the slots start right after the three IUnknown
    /// methods, with no IDispatch slots. Changing either breaks the binding. Members inherited from
    /// IPCB_Pad and IPCB_Primitive add no slots to this interface's vtable, which is built only
    /// from the members listed here.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("88372CDC-8DD3-4B4A-AE92-CCE5356BB71D")]
    public interface IPCB_Pad2 : IPCB_Pad, IPCB_Primitive
    {
        /// <summary>
        /// With no PreserveSig attribute, each method is called as if it returned an HRESULT. The
        /// declared return value comes back through a trailing out parameter, and a failing HRESULT
        /// is thrown as an exception. UnmanagedType.Interface wraps the returned interface pointer
        /// as IPCB_Board, and a null pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Enum values such as TObjectId cross as their underlying integer, so the managed enum
        /// members must carry the same numeric values as the native ones.
        /// </summary>
        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte rather than the four-byte Win32
        /// BOOL, so zero reads as false and any other value as true. Every bool return and
        /// parameter in this interface carries the same attribute, so the native side must use
        /// one-byte booleans throughout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(Int32 argIndex);

        void SetState_InSelectionMemory(Int32 argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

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
        /// The managed interface is handed back as its native pointer, so passing null sends a null
        /// pointer to the native setter.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Strings returned without MarshalAs use the COM interface default, a BSTR. The marshaler
        /// copies it into a managed string and frees the native BSTR.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] marks the string as copied to the native side only, as a BSTR. Nothing written
        /// there is copied back to the caller.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// UInt16 limits the index to 0..65535. A larger managed value has to be cast first and
        /// then wraps, so (ushort)70000 arrives as 4464.
        /// </summary>
        UInt16 GetState_Index();

        void SetState_Index(UInt16 argIndex);


        Int32 GetState_UnionIndex();

        void SetState_UnionIndex(Int32 argValue);

        /// <summary>
        /// These Int32 getters pass raw 32-bit integers, and this interface does no unit
        /// conversion.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        Int32 GetState_ReliefConductorWidth();

        Int32 GetState_ReliefEntries();

        Int32 GetState_ReliefAirGap();

        Int32 GetState_PasteMaskExpansion();

        Int32 GetState_SolderMaskExpansion();

        Int32 GetState_PowerPlaneClearance();

        Int32 GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Each owner link comes back as an interface pointer wrapped in the matching managed
        /// interface. A null native pointer comes back as null, so callers need to check before
        /// use.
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
        /// IntPtr is pointer-sized, so the returned address takes 4 bytes in a 32-bit process and 8
        /// in a 64-bit one.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// Basic.TCoordRect is returned by value through the marshaler. Its managed field order and
        /// sizes must match the native rectangle exactly, or the coordinates land in the wrong
        /// fields.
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

        void MoveByXY(Int32 argX, Int32 argY);

        void MoveToXY(Int32 argX, Int32 argY);

        void RotateBy(Double argngle);

        void FlipXY(int argxis, TMirrorOperation argMirrOp);


        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();


        /// <summary>
        /// The StringBuilder is marshaled as a writable UTF-16 buffer sized by its Capacity, so the
        /// caller must set Capacity large enough before the call. The text the native side writes
        /// is copied back into the builder on return.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        Int32 RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// The float arguments cross as four-byte singles and argColor as an unsigned 32-bit value.
        /// The native method must take these eight arguments in this order and with these widths.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable, UInt32 argColor, float argOpacity, Int32 argz, Int32 argHeight,
                                float argsx, float argsy, float argSZ);

        Int32 GetState_XLocation();

        Int32 GetState_YLocation();

        void SetState_XLocation(Int32 argX);

        void SetState_YLocation(Int32 argY);

        string GetState_PinDescriptorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsConnectedToPlane(TV6_Layer argLayer);

        void SetState_IsConnectedToPlane(TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)]bool argValue);

        TPadMode GetState_Mode();

        void SetState_Mode(TPadMode argMode);

        /// <summary>
        /// The per-layer size, shape, stack and corner members take Basic.TV7_Layer, while the
        /// offset, width, plane and bounding members take TV6_Layer. The two enum types do not
        /// convert implicitly, so the compiler rejects passing one where the other is declared.
        /// </summary>
        Int32 GetState_XSizeOnLayer(Basic.TV7_Layer argL);

        Int32 GetState_YSizeOnLayer(Basic.TV7_Layer argL);

        TShape GetState_ShapeOnLayer(Basic.TV7_Layer argL);

        Int32 GetState_XStackSizeOnLayer(Basic.TV7_Layer argL);

        Int32 GetState_YStackSizeOnLayer(Basic.TV7_Layer argL);

        TShape GetState_StackShapeOnLayer(Basic.TV7_Layer argL);

        Int32 GetState_TopXSize();

        Int32 GetState_TopYSize();

        TShape GetState_TopShape();

        Int32 GetState_BotXSize();

        Int32 GetState_BotYSize();

        TShape GetState_BotShape();

        Int32 GetState_MidXSize();

        Int32 GetState_MidYSize();

        TShape GetState_MidShape();

        string GetState_SwapID_Pad();

        string GetState_SwapID_Part();

        string GetState_SwappedPadName();

        Int32 GetState_OwnerPart_ID();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Plated();

        void SetState_BotShape(TShape argValue);

        void SetState_BotXSize(Int32 argValue);

        void SetState_BotYSize(Int32 argValue);

        void SetState_MidShape(TShape argValue);

        void SetState_MidXSize(Int32 argValue);

        void SetState_MidYSize(Int32 argValue);

        void SetState_TopShape(TShape argValue);

        void SetState_TopXSize(Int32 argValue);

        void SetState_TopYSize(Int32 argValue);

        void SetState_XStackSizeOnLayer(Basic.TV7_Layer argL, Int32 argValue);

        void SetState_YStackSizeOnLayer(Basic.TV7_Layer argL, Int32 argValue);

        void SetState_StackShapeOnLayer(Basic.TV7_Layer argL, TShape argValue);

        void SetState_SwapID_Pad(string argValue);

        void SetState_SwapID_Part(string argValue);

        void SetState_SwappedPadName(string argValue);

        void SetState_OwnerPart_ID(Int32 argValue);

        void SetState_Plated([MarshalAs(UnmanagedType.I1)] bool argValue);

        Int32 GetState_HoleSize();

        void SetState_HoleSize(Int32 argValue);

        double GetState_Rotation();

        void SetState_Rotation(Double argValue);

        string GetState_Name();

        void SetState_Name(string argValue);

        Int32 GetState_WidthOnLayer(TV6_Layer argL);

        TV7_PadCache GetState_Cache();

        void SetState_Cache(TV7_PadCache argValue);

        TExtendedDrillType GetState_DrillType();

        TExtendedHoleType GetState_HoleType();

        Int32 GetState_HoleWidth();

        Int32 GetState_XPadOffsetOnLayer(TV6_Layer argL);

        Int32 GetState_YPadOffsetOnLayer(TV6_Layer argL);

        double GetState_HoleRotation();

        void SetState_DrillType(TExtendedDrillType argDrillType);

        void SetState_HoleType(TExtendedHoleType argHoleType);

        void SetState_HoleWidth(Int32 argHoleWidth);

        void SetState_XPadOffsetOnLayer(TV6_Layer argL, Int32 argXOffset);

        void SetState_YPadOffsetOnLayer(TV6_Layer argL, Int32 argYOffset);

        void SetState_HoleRotation(Double argHRotation);

        Basic.TCoordRect BoundingRectangleOnLayer(TV6_Layer argLayer);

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

        Int32 GetState_JumperID();

        void SetState_JumperID(Int32 argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVirtualPin();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator DefinitionLayerIterator();

        void ClearStackSizeAndShapes();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SolderMaskExpansionFromHoleEdge();

        void SetState_SolderMaskExpansionFromHoleEdge([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SolderMaskExpansionFromHoleEdgeWithRule();

        Int32 GetState_HolePositiveTolerance();

        void SetState_HolePositiveTolerance(Int32 argValue);

        Int32 GetState_HoleNegativeTolerance();

        void SetState_HoleNegativeTolerance(Int32 argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplateLink GetState_TemplateLink();

        Int32 GetState_CornerRadiusOnLayer(Basic.TV7_Layer argL);

        /// <summary>
        /// The Byte values range from 0 to 255, and the type does not cap them at 100, so a value
        /// of 150 passes through unchanged in either direction.
        /// </summary>
        Byte GetState_CRPercentageOnLayer(Basic.TV7_Layer argL);

        Byte GetState_StackCRPctOnLayer(Basic.TV7_Layer argL);

        void SetState_StackCRPctOnLayer(Basic.TV7_Layer argL, Byte argValue);


        /// <summary>
        /// The board is passed in as an interface pointer, and the returned iterator comes back
        /// wrapped as IPCB_LayerIterator, in the same way as DefinitionLayerIterator, which takes
        /// no argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator StackLayerIterator([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);


        Int32 GetState_PinPackageLength();

        void SetState_PinPackageLength(Int32 argValue);
    }
}
