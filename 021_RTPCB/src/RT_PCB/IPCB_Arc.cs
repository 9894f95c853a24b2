#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_Arc
    // Guid:      9FFD4D10-0639-41EA-8023-116C36A2BF17
    //
    // The IPCB_Arc interface represents an Arc primitive.
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9FFD4D10-0639-41EA-8023-116C36A2BF17")]
    public interface IPCB_Arc : IPCB_Primitive
    {		
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TObjectId GetState_ObjectID();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TV6_Layer GetState_Layer();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Layer(TV6_Layer argLayer);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_ObjectIDString();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_Identifier();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_DescriptorString();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_DetailString();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_UniqueId();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetState_Handle();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_UniqueID([In] string argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        UInt16 GetState_Index();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Index(UInt16 argIndex);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_UnionIndex();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_UnionIndex(int argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_ReliefConductorWidth();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_ReliefEntries();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_ReliefAirGap();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_PasteMaskExpansion();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_SolderMaskExpansion();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_PowerPlaneClearance();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_PowerPlaneReliefExpansion();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TViewableObjectID GetState_ViewableObjectID();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        IntPtr I_ObjectAddress();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TCoordRect BoundingRectangle();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TCoordRect BoundingRectangleForSelection();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TCoordRect BoundingRectangleForPainting();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void MoveByXY(int argX, int argY);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void MoveToXY(int argX, int argY);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void RotateBy(double argngle);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SwapLayerPairs();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void GraphicallyInvalidate();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void BeginModify();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void EndModify();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void CancelModify();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int RequiredParamterSpace();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_V7Layer(TV7_Layer argL);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TV7_Layer GetState_V7Layer();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TCoordRect BoundingRectangleChildren();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        // End BOARD_DEFS.INC

        // ARC.INC
        int GetState_CenterX();
        // End ARC.INC
        // ARC.INC
        int GetState_CenterY();
        // End ARC.INC
        // ARC.INC
        int GetState_Radius();
        // End ARC.INC
        // ARC.INC
        int GetState_LineWidth();
        // End ARC.INC
        // ARC.INC
        double GetState_StartAngle();
        // End ARC.INC
        // ARC.INC
        double GetState_EndAngle();
        // End ARC.INC
        // ARC.INC
        int GetState_StartX();
        // End ARC.INC
        // ARC.INC
        int GetState_StartY();
        // End ARC.INC
        // ARC.INC
        int GetState_EndX();
        // End ARC.INC
        // ARC.INC
        int GetState_EndY();
        // End ARC.INC
        // ARC.INC
        void SetState_CenterX(int argX);
        // End ARC.INC
        // ARC.INC
        void SetState_CenterY(int argY);
        // End ARC.INC
        // ARC.INC
        void SetState_Radius(int argRadius);
        // End ARC.INC
        // ARC.INC
        void SetState_LineWidth(int argWidth);
        // End ARC.INC
        // ARC.INC
        void SetState_StartAngle(double argngle);
        // End ARC.INC
        // ARC.INC
        void SetState_EndAngle(double argngle);
        // End ARC.INC
        // ARC.INC
        void RotateAroundXY(int argX, int argY, double argngle);
        // End ARC.INC
        // ARC.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrictHitTest(int argHitX, int argHitY);
        // End ARC.INC
    }
}
