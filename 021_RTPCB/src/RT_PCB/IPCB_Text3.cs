using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
namespace RT_PCB
{
    /// <summary>
    /// Interface: IPCB_Text3
    /// Interface GUID: {C2D32D05-39C8-4712-965A-683E41D431C0}
    /// Interface Type: InterfaceIsIUnknown
    /// </summary>
    [ComVisible(true),
    Guid("C2D32D05-39C8-4712-965A-683E41D431C0"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Text3 : IPCB_Text, IPCB_RectangularPrimitive, IPCB_Primitive
    {
        /// <summary>
        /// Get_Board return PCB Board
        /// </summary>
        /// <returns>IPCB_Board</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Get_ObjectID
        /// </summary>
        /// <returns>TObjectId</returns>
        TObjectId GetState_ObjectID();

        /// <summary>
        /// Get_Layer
        /// </summary>
        /// <returns>TV6_Layer</returns>
        TV6_Layer GetState_Layer();

        /// <summary>
        /// Get_Selected
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// Set_Selected
        /// </summary>
        /// <param name="argb">bool</param>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// Get_IsPreRoute
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        /// <summary>
        /// Set_IsPreRoute
        /// </summary>
        /// <param name="argb">bool</param>
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// Get_InSelectionMemory
        /// </summary>
        /// <param name="argIndex">int</param>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// Set_InSelectionMemory
        /// </summary>
        /// <param name="argIndex">int</param>
        /// <param name="argValue">bool</param>
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_PadCacheRobotFlag
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        /// <summary>
        /// Set_PadCacheRobotFlag
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        /// <summary>
        /// Set_Enabled
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_Direct
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        /// <summary>
        /// Set_Enabled_Direct
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_vNet
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        /// <summary>
        /// Set_Enabled_vNet
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_vPolygon
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        /// <summary>
        /// Set_Enabled_vPolygon
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_vComponent
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        /// <summary>
        /// Set_Enabled_vComponent
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_vCoordinate
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        /// <summary>
        /// Set_Enabled_vCoordinate
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Enabled_vDimension
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        /// <summary>
        /// Set_Enabled_vDimension
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Used
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        /// <summary>
        /// Set_Used
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_DRCError
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        /// <summary>
        /// Set_DRCError
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_MiscFlag1
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        /// <summary>
        /// Set_MiscFlag1
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_MiscFlag2
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        /// <summary>
        /// Set_MiscFlag2
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_MiscFlag3
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        /// <summary>
        /// Set_MiscFlag3
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_EnableDraw
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        /// <summary>
        /// Set_EnableDraw
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_Moveable
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();

        /// <summary>
        /// Set_Moveable
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_UserRouted
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();

        /// <summary>
        /// Set_UserRouted
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_TearDrop
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();

        /// <summary>
        /// Set_TearDrop
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTenting
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();

        /// <summary>
        /// Set_IsTenting
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTenting_Top
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        /// <summary>
        /// Set_IsTenting_Top
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTenting_Bottom
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        /// <summary>
        /// Set_IsTenting_Bottom
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTestPoint_Top
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        /// <summary>
        /// Set_IsTestPoint_Top
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTestPoint_Bottom
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        /// <summary>
        /// Set_IsTestPoint_Bottom
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsAssyTestPoint_Top
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        /// <summary>
        /// Set_IsAssyTestPoint_Top
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsAssyTestPoint_Bottom
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        /// <summary>
        /// Set_IsAssyTestPoint_Bottom
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsKeepout
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();

        /// <summary>
        /// Set_IsKeepout
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_AllowGlobalEdit
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        /// <summary>
        /// Set_AllowGlobalEdit
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_PolygonOutline
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        /// <summary>
        /// Set_PolygonOutline
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InBoard
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();

        /// <summary>
        /// Set_InBoard
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InPolygon
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();

        /// <summary>
        /// Set_InPolygon
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InComponent
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();

        /// <summary>
        /// Set_InComponent
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InNet
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();

        /// <summary>
        /// Set_InNet
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InCoordinate
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();

        /// <summary>
        /// Set_InCoordinate
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_InDimension
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();

        /// <summary>
        /// Set_InDimension
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_DrawAsPreview
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        /// <summary>
        /// Set_DrawAsPreview
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsElectricalPrim
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// Set_Board - argBoard of IPCB_Board
        /// </summary>
        /// <param name="argBoard">IPCB_Board</param>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        /// <summary>
        /// Set_Layer - argLayer of TV6_Layer
        /// </summary>
        /// <param name="argLayer">TV6_Layer</param>
        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Get_ObjectIDString
        /// </summary>
        /// <returns>string</returns>
        string GetState_ObjectIDString();

        /// <summary>
        /// Get_Identifier
        /// </summary>
        /// <returns>string</returns>
        string GetState_Identifier();

        /// <summary>
        /// Get_DescriptorString
        /// </summary>
        /// <returns>string</returns>
        string GetState_DescriptorString();

        /// <summary>
        /// Get_DetailString
        /// </summary>
        /// <returns>string</returns>
        string GetState_DetailString();

        /// <summary>
        /// Get_UniqueId
        /// </summary>
        /// <returns>string</returns>
        string GetState_UniqueId();

        /// <summary>
        /// Get_Handle
        /// </summary>
        /// <returns>string</returns>
        string GetState_Handle();

        /// <summary>
        /// Set_UniqueID
        /// </summary>
        /// <param name="argValue">string</param>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// Get_Index
        /// </summary>
        /// <returns>ushort</returns>
        ushort GetState_Index();

        /// <summary>
        /// Set_Index
        /// </summary>
        /// <param name="argIndex">ushort</param>
        void SetState_Index(ushort argIndex);

        /// <summary>
        /// Get_UnionIndex
        /// </summary>
        /// <returns>int</returns>
        int GetState_UnionIndex();

        /// <summary>
        /// Set_UnionIndex
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// Get_PowerPlaneConnectStyle
        /// </summary>
        /// <returns>TPlaneConnectStyle</returns>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        /// <summary>
        /// Get_ReliefConductorWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_ReliefConductorWidth();

        /// <summary>
        /// Get_ReliefEntries
        /// </summary>
        /// <returns>int</returns>
        int GetState_ReliefEntries();

        /// <summary>
        /// Get_ReliefAirGap
        /// </summary>
        /// <returns>int</returns>
        int GetState_ReliefAirGap();

        /// <summary>
        /// Get_PasteMaskExpansion
        /// </summary>
        /// <returns>int</returns>
        int GetState_PasteMaskExpansion();

        /// <summary>
        /// Get_SolderMaskExpansion
        /// </summary>
        /// <returns>int</returns>
        int GetState_SolderMaskExpansion();

        /// <summary>
        /// Get_PowerPlaneClearance
        /// </summary>
        /// <returns>int</returns>
        int GetState_PowerPlaneClearance();

        /// <summary>
        /// Get_PowerPlaneReliefExpansion
        /// </summary>
        /// <returns>int</returns>
        int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Get_Net
        /// </summary>
        /// <returns>IPCB_Net</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();

        /// <summary>
        /// Get_Component
        /// </summary>
        /// <returns>IPCB_Component</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetState_Component();

        /// <summary>
        /// Get_Polygon
        /// </summary>
        /// <returns>IPCB_Polygon</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();

        /// <summary>
        /// Get_Coordinate
        /// </summary>
        /// <returns>IPCB_Coordinate</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();

        /// <summary>
        /// Get_Dimension
        /// </summary>
        /// <returns>IPCB_Dimension</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();

        /// <summary>
        /// Get_ViewableObjectID
        /// </summary>
        /// <returns>TViewableObjectID</returns>
        TViewableObjectID GetState_ViewableObjectID();

        /// <summary>
        /// Set_Net - argValue of IPCB_Net
        /// </summary>
        /// <param name="argValue">IPCB_Net</param>
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        /// <summary>
        /// Set_Component - argValue of IPCB_Component
        /// </summary>
        /// <param name="argValue">IPCB_Component</param>
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        /// <summary>
        /// Set_Polygon - argValue of IPCB_Polygon
        /// </summary>
        /// <param name="argValue">IPCB_Polygon</param>
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        /// <summary>
        /// Set_Coordinate - argValue of IPCB_Coordinate
        /// </summary>
        /// <param name="argValue">IPCB_Coordinate</param>
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        /// <summary>
        /// Set_Dimension - argValue of IPCB_Dimension
        /// </summary>
        /// <param name="argValue">IPCB_Dimension</param>
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// I_ObjectAddress
        /// </summary>
        /// <returns>object instance pointer</returns>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// BoundingRectangle
        /// </summary>
        /// <returns>TCoordRect</returns>
        TCoordRect BoundingRectangle();

        /// <summary>
        /// BoundingRectangleForSelection
        /// </summary>
        /// <returns>TCoordRect</returns>
        TCoordRect BoundingRectangleForSelection();

        /// <summary>
        /// BoundingRectangleForPainting
        /// </summary>
        /// <returns>TCoordRect</returns>
        TCoordRect BoundingRectangleForPainting();

        /// <summary>
        /// IsHidden
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        /// <summary>
        /// IsFreePrimitive
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// IsSaveable
        /// </summary>
        /// <param name="argVer">TAdvPCBFileFormatVersion</param>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// MoveByXY
        /// </summary>
        /// <param name="argX">int</param>
        /// <param name="argY">int</param>
        void MoveByXY(int argX, int argY);

        /// <summary>
        /// MoveToXY
        /// </summary>
        /// <param name="argX">int</param>
        /// <param name="argY">int</param>
        void MoveToXY(int argX, int argY);

        /// <summary>
        /// RotateBy
        /// </summary>
        /// <param name="argngle">double</param>
        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY
        /// </summary>
        /// <param name="argxis">int</param>
        /// <param name="argMirrOp">TMirrorOperation</param>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        /// <summary>
        /// Mirror
        /// </summary>
        /// <param name="argxis">int</param>
        /// <param name="argMirrOp">TMirrorOperation</param>
        void Mirror(int argxis, TMirrorOperation argMirrOp);

        /// <summary>
        /// SwapLayerPairs
        /// </summary>
        void SwapLayerPairs();

        /// <summary>
        /// GraphicallyInvalidate
        /// </summary>
        void GraphicallyInvalidate();

        /// <summary>
        /// BeginModify
        /// </summary>
        void BeginModify();

        /// <summary>
        /// EndModify
        /// </summary>
        void EndModify();

        /// <summary>
        /// CancelModify
        /// </summary>
        void CancelModify();

        /// <summary>
        /// Export_ToParameters
        /// </summary>
        /// <param name="argParams">StringBuilder</param>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        /// <summary>
        /// RequiredParamterSpace
        /// </summary>
        /// <returns>int</returns>
        int RequiredParamterSpace();

        /// <summary>
        /// Set_V7_Layer - argL of TV7_Layer
        /// </summary>
        /// <param name="argL">TV7_Layer</param>
        void SetState_V7Layer(TV7_Layer argL);

        /// <summary>
        /// Get_V7_Layer
        /// </summary>
        /// <returns>TV7_Layer</returns>
        TV7_Layer GetState_V7Layer();

        /// <summary>
        /// BoundingRectangleChildren
        /// </summary>
        /// <returns>TCoordRect</returns>
        TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate
        /// </summary>
        /// <returns>IPCB_Primitive</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Set_Preview - argEnable of bool,
        /// argColor of TColor,
        /// argOpacity of Single,
        /// argz of int,
        /// argHeight of int,
        /// argsx of Single,
        /// argsy of Single,
        /// argSZ of Single
        /// </summary>
        /// <param name="argEnable">bool</param>
        /// <param name="argColor">TColor</param>
        /// <param name="argOpacity">Single</param>
        /// <param name="argz">int</param>
        /// <param name="argHeight">int</param>
        /// <param name="argsx">Single</param>
        /// <param name="argsy">Single</param>
        /// <param name="argSZ">Single</param>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        /// <summary>
        /// Get_XLocation
        /// </summary>
        /// <returns>int</returns>
        int GetState_XLocation();

        /// <summary>
        /// Get_YLocation
        /// </summary>
        /// <returns>int</returns>
        int GetState_YLocation();

        /// <summary>
        /// Get_X1Location
        /// </summary>
        /// <returns>int</returns>
        int GetState_X1Location();

        /// <summary>
        /// Get_Y1Location
        /// </summary>
        /// <returns>int</returns>
        int GetState_Y1Location();

        /// <summary>
        /// Get_X2Location
        /// </summary>
        /// <returns>int</returns>
        int GetState_X2Location();

        /// <summary>
        /// Get_Y2Location
        /// </summary>
        /// <returns>int</returns>
        int GetState_Y2Location();

        /// <summary>
        /// Get_Rotation
        /// </summary>
        /// <returns>double</returns>
        double GetState_Rotation();

        /// <summary>
        /// Set_XLocation
        /// </summary>
        /// <param name="argX">int</param>
        void SetState_XLocation(int argX);

        /// <summary>
        /// Set_YLocation
        /// </summary>
        /// <param name="argY">int</param>
        void SetState_YLocation(int argY);

        /// <summary>
        /// Set_X1Location
        /// </summary>
        /// <param name="argX1">int</param>
        void SetState_X1Location(int argX1);

        /// <summary>
        /// Set_Y1Location
        /// </summary>
        /// <param name="argY1">int</param>
        void SetState_Y1Location(int argY1);

        /// <summary>
        /// Set_X2Location
        /// </summary>
        /// <param name="argX2">int</param>
        void SetState_X2Location(int argX2);

        /// <summary>
        /// Set_Y2Location
        /// </summary>
        /// <param name="argY2">int</param>
        void SetState_Y2Location(int argY2);

        /// <summary>
        /// Set_Rotation
        /// </summary>
        /// <param name="argRotation">double</param>
        void SetState_Rotation(double argRotation);

        /// <summary>
        /// RotateAroundXY
        /// </summary>
        /// <param name="argX">int</param>
        /// <param name="argY">int</param>
        /// <param name="argngle">double</param>
        void RotateAroundXY(int argX, int argY, double argngle);

        /// <summary>
        /// IsRedundant
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRedundant();

        /// <summary>
        /// SetState_XSizeYSize
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        /// <summary>
        /// Get_Size
        /// </summary>
        /// <returns>int</returns>
        int GetState_Size();

        /// <summary>
        /// Get_FontID
        /// </summary>
        /// <returns>int</returns>
        int GetState_FontID();

        /// <summary>
        /// Get_Text
        /// </summary>
        /// <returns>string</returns>
        string GetState_Text();

        /// <summary>
        /// Get_Width
        /// </summary>
        /// <returns>int</returns>
        int GetState_Width();

        /// <summary>
        /// Get_Mirror
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Mirror();

        /// <summary>
        /// Get_UnderlyingString
        /// </summary>
        /// <returns>string</returns>
        string GetState_UnderlyingString();

        /// <summary>
        /// Get_ConvertedString
        /// </summary>
        /// <returns>string</returns>
        string GetState_ConvertedString();

        /// <summary>
        /// Get_UseTTFonts
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseTTFonts();

        /// <summary>
        /// Get_Bold
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Bold();

        /// <summary>
        /// Get_Italic
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Italic();

        /// <summary>
        /// Get_FontName
        /// </summary>
        /// <returns>string</returns>
        string GetState_FontName();

        /// <summary>
        /// Get_Inverted
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Inverted();

        /// <summary>
        /// Get_InvertedTTTextBorder
        /// </summary>
        /// <returns>int</returns>
        int GetState_InvertedTTTextBorder();

        /// <summary>
        /// Get_CharSet
        /// </summary>
        /// <returns>byte</returns>
        byte GetState_CharSet();

        /// <summary>
        /// Set_Size
        /// </summary>
        /// <param name="argSize">int</param>
        void SetState_Size(int argSize);

        /// <summary>
        /// Set_FontID
        /// </summary>
        /// <param name="argFontID">int</param>
        void SetState_FontID(int argFontID);

        /// <summary>
        /// Set_Text
        /// </summary>
        /// <param name="argText">string</param>
        void SetState_Text(string argText);

        /// <summary>
        /// Set_Width
        /// </summary>
        /// <param name="argWidth">int</param>
        void SetState_Width(int argWidth);

        /// <summary>
        /// Set_Mirror
        /// </summary>
        /// <param name="argMirror">bool</param>
        void SetState_Mirror([MarshalAs(UnmanagedType.I1)] bool argMirror);

        /// <summary>
        /// Set_UnderlyingString
        /// </summary>
        /// <param name="argValue">string</param>
        void SetState_UnderlyingString(string argValue);

        /// <summary>
        /// Set_UseTTFonts
        /// </summary>
        /// <param name="argUseTTFonts">bool</param>
        void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

        /// <summary>
        /// Set_Bold
        /// </summary>
        /// <param name="argBold">bool</param>
        void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

        /// <summary>
        /// Set_Italic
        /// </summary>
        /// <param name="argItalic">bool</param>
        void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

        /// <summary>
        /// Set_FontName
        /// </summary>
        /// <param name="argFontName">string</param>
        void SetState_FontName(string argFontName);

        /// <summary>
        /// Set_Inverted
        /// </summary>
        /// <param name="argInverted">bool</param>
        void SetState_Inverted([MarshalAs(UnmanagedType.I1)] bool argInverted);

        /// <summary>
        /// Set_InvertedTTTextBorder
        /// </summary>
        /// <param name="argBorder">int</param>
        void SetState_InvertedTTTextBorder(int argBorder);

        /// <summary>
        /// Set_CharSet
        /// </summary>
        /// <param name="argCharSet">byte</param>
        void SetState_CharSet(byte argCharSet);

        /// <summary>
        /// IsHidden
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden_IPCB_Text();

        /// <summary>
        /// IsDesignator
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDesignator();

        /// <summary>
        /// IsComment
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsComment();

        /// <summary>
        /// InAutoDimension
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool InAutoDimension();

        /// <summary>
        /// GetDesignatorDisplayString
        /// </summary>
        /// <returns>string</returns>
        string GetDesignatorDisplayString();

        /// <summary>
        /// RotationHandle
        /// </summary>
        /// <returns>TCoordPoint</returns>
        TCoordPoint RotationHandle();

        /// <summary>
        /// DoNotUse_ConvertToStrokeArray_33
        /// </summary>
        void DoNotUse_ConvertToStrokeArray_33();

        /// <summary>
        /// GetTrueTypeTextOutline
        /// </summary>
        /// <returns>IntPtr</returns>
        IntPtr GetTrueTypeTextOutline();

        /// <summary>
        /// GetTrueTypeTextOutline_WithText
        /// </summary>
        /// <param name="argText">string</param>
        /// <returns>IntPtr</returns>
        IntPtr GetTrueTypeTextOutline([In] string argText);

        /// <summary>
        /// GetTrueTypeTextOutlineGeometricPolygon
        /// </summary>
        /// <returns>IPCB_GeometricPolygon</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon GetTrueTypeTextOutlineGeometricPolygon();

        /// <summary>
        /// Get_TTFTextWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_TTFTextWidth();

        /// <summary>
        /// Get_TTFTextHeight
        /// </summary>
        /// <returns>int</returns>
        int GetState_TTFTextHeight();

        /// <summary>
        /// Get_InvRectWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_InvRectWidth();

        /// <summary>
        /// Get_InvRectHeight
        /// </summary>
        /// <returns>int</returns>
        int GetState_InvRectHeight();

        /// <summary>
        /// Get_UseInvertedRectangle
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseInvertedRectangle();

        /// <summary>
        /// Get_TTFInvertedTextJustify
        /// </summary>
        /// <returns>TTextAutoposition</returns>
        TTextAutoposition GetState_TTFInvertedTextJustify();

        /// <summary>
        /// Get_TTFOffsetFromInvertedRect
        /// </summary>
        /// <returns>int</returns>
        int GetState_TTFOffsetFromInvertedRect();

        /// <summary>
        /// Set_TTFTextWidth - argValue of int
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TTFTextWidth(int argValue);

        /// <summary>
        /// Set_TTFTextHeight - argValue of int
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TTFTextHeight(int argValue);

        /// <summary>
        /// Set_InvRectWidth - argValue of int
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_InvRectWidth(int argValue);

        /// <summary>
        /// Set_InvRectHeight - argValue of int
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_InvRectHeight(int argValue);

        /// <summary>
        /// Set_UseInvertedRectangle - argValue of bool
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_UseInvertedRectangle([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Set_TTFInvertedTextJustify - argValue of TTextAutoposition
        /// </summary>
        /// <param name="argValue">TTextAutoposition</param>
        void SetState_TTFInvertedTextJustify(TTextAutoposition argValue);

        /// <summary>
        /// Set_TTFOffsetFromInvertedRect - argValue of int
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TTFOffsetFromInvertedRect(int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>int</returns>
        int GetState_BarCodeFullWidth();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>int</returns>
        int GetState_BarCodeFullHeight();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>int</returns>
        int GetState_BarCodeXMargin();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>int</returns>
        int GetState_BarCodeYMargin();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>int</returns>
        int GetState_BarCodeMinWidth();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>TBarcodeKind</returns>
        TBarcodeKind GetState_BarCodeKind();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>TBarcodeRenderMode</returns>
        TBarcodeRenderMode GetState_BarCodeRenderMode();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>TTextKind</returns>
        TTextKind GetState_TextKind();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BarCodeInverted();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>string</returns>
        string GetState_BarCodeFontName();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_BarCodeFullWidth([In] int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_BarCodeFullHeight([In] int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_BarCodeXMargin([In] int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_BarCodeYMargin([In] int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_BarCodeMinWidth([In] int argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">TBarcodeKind</param>
        void SetState_BarCodeKind([In] TBarcodeKind argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">TBarcodeRenderMode</param>
        void SetState_BarCodeRenderMode([In] TBarcodeRenderMode argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">TTextKind</param>
        void SetState_TextKind([In] TTextKind argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_BarCodeInverted([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">string</param>
        void SetState_BarCodeFontName([In] string argValue);

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>string</returns>
        string GetState_BarCodeBitPattern();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BarCodeShowText();

        /// <summary>
        /// Barcodes
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_BarCodeShowText([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// GetTrueTypeTextOutlineGeometricPolygon_WithText
        /// </summary>
        /// <param name="argText">string</param>
        /// <returns>IPCB_GeometricPolygon</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon GetTrueTypeTextOutlineGeometricPolygon([In] string argText);

        /// <summary>
        /// Get_Multiline
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Multiline();

        /// <summary>
        /// Get_WordWrap
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_WordWrap();

        /// <summary>
        /// Get_MultilineTextWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_MultilineTextWidth();

        /// <summary>
        /// Get_MultilineTextHeight
        /// </summary>
        /// <returns>int</returns>
        int GetState_MultilineTextHeight();

        /// <summary>
        /// Get_MultilineTextResizeEnabled
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MultilineTextResizeEnabled();

        /// <summary>
        /// Get_MultilineTextAutoPosition
        /// </summary>
        /// <returns>TTextAutoposition</returns>
        TTextAutoposition GetState_MultilineTextAutoPosition();

        /// <summary>
        /// Set_Multiline - argValue of bool
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_Multiline([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Set_MultilineTextHeight - argHeight of int
        /// </summary>
        /// <param name="argHeight">int</param>
        void SetState_MultilineTextHeight(int argHeight);

        /// <summary>
        /// Set_MultilineTextWidth - argWidth of int
        /// </summary>
        /// <param name="argWidth">int</param>
        void SetState_MultilineTextWidth(int argWidth);

        /// <summary>
        /// Set_MultilineTextAutoPosition - argutoPosition of TTextAutoposition
        /// </summary>
        /// <param name="argutoPosition">TTextAutoposition</param>
        void SetState_MultilineTextAutoPosition(TTextAutoposition argutoPosition);

        /// <summary>
        /// Get_BorderSpaceType
        /// </summary>
        /// <returns>TTextBorderSpaceType</returns>
        TTextBorderSpaceType GetState_BorderSpaceType();

        /// <summary>
        /// Set_BorderSpaceType - argValue of TTextBorderSpaceType
        /// </summary>
        /// <param name="argValue">TTextBorderSpaceType</param>
        void SetState_BorderSpaceType(TTextBorderSpaceType argValue);

        /// <summary>
        /// CanEditMultilineRectSize
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanEditMultilineRectSize();

        /// <summary>
        /// BeginOutputGeneration_InList
        /// </summary>
        /// <param name="argConverter">IPCB_OutputConverter</param>
        /// <param name="argList">rt_basic.IInterfaceList</param>
        void BeginOutputGeneration([MarshalAs(UnmanagedType.Interface)] IPCB_OutputConverter argConverter, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argList);

        /// <summary>
        /// EndOutputGeneration
        /// </summary>
        void EndOutputGeneration();

        /// <summary>
        /// Reads whether special string conversion is turned off for this text object. The return
        /// is marshalled as a one-byte boolean (I1), like every other boolean in this interface.
        /// Without that attribute, interop would treat the return as a four-byte Win32 BOOL, and
        /// the caller would read a wider value than the native side writes. This interface is
        /// declared InterfaceIsIUnknown, so each method's position in the declaration fixes its
        /// vtable slot. This getter must stay after EndOutputGeneration and before the setter
        /// below. Moving it, or putting another member in front of it, shifts every later slot,
        /// including the snapping members. Calls through those slots would then reach the wrong
        /// native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisableSpecialStringConversion();

        /// <summary>
        /// Writes the flag that the getter above returns. The argument is also marshalled as a
        /// one-byte boolean so that it matches the getter's width. The getter and setter are
        /// declared as a pair in neighbouring slots. Keep them together and in this order, because
        /// the snapping accessors that follow depend on the slot count up to this point.
        /// </summary>
        void SetState_DisableSpecialStringConversion([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Snapping
        /// </summary>
        /// <returns>int</returns>
        int GetState_SnapPointX();

        /// <summary>
        /// Snapping
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_SnapPointX([In] int argValue);

        /// <summary>
        /// Snapping
        /// </summary>
        /// <returns>int</returns>
        int GetState_SnapPointY();

        /// <summary>
        /// Snapping
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_SnapPointY([In] int argValue);

        /// <summary>
        /// Snapping
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AdvanceSnapping();

        /// <summary>
        /// Snapping
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_AdvanceSnapping([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// UpdateTextPosition
        /// </summary>
        void UpdateTextPosition();

        /// <summary>
        /// CopyTo
        /// </summary>
        /// <param name="argP">IPCB_Text</param>
        /// <param name="argCopyMode">TCopyMode</param>
        void CopyTo([In][MarshalAs(UnmanagedType.Interface)] IPCB_Text argP, TCopyMode argCopyMode);

        /// <summary>
        /// PushJustificationCenter
        /// </summary>
        /// <param name="argPushState">bool</param>
        void PushJustificationCenter([MarshalAs(UnmanagedType.I1)] bool argPushState);

        /// <summary>
        /// RepositionAfterPush
        /// </summary>
        void RepositionAfterPush();

        /// <summary>
        /// StringXPosition
        /// </summary>
        /// <returns>int</returns>
        int StringXPosition();

        /// <summary>
        /// StringYPosition
        /// </summary>
        /// <returns>int</returns>
        int StringYPosition();

        /// <summary>
        /// GetActualTextBr
        /// </summary>
        /// <returns>TCoordRect</returns>
        TCoordRect GetActualTextBr();
    }
}
