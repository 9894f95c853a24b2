using System;
using System.Runtime.InteropServices;

// Host types of PCBInterfaces that the parts refer to; members are those the code calls.
namespace PCBInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Board2 : RT_PCB.IPCB_Board
    {
        int BoardMaximumX();
        int BoardMaximumY();
        int BoardMinimumX();
        int BoardMinimumY();
        void CancelAllPrimitiveRegistrations();
        RT_PCB.TUnit GetState_DisplayUnit();
        GraphicalInterface.IPCBGraphicalViewInterface GetState_GraphicalView();
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_GraphicalViewConfiguration();
        PCB3DMovieMakerInterfaces.IPCB3DMovieManager GetState_PCB3DMovieManager();
        [return: MarshalAs(UnmanagedType.BStr)]
        string LayerObjects_Name(Basic.TV7_Layer argLayer);
        void RegisterWithPrimaryWarehouse(object argPrimitive);
        void SetState_DocumentHasChanged();
        void SetState_XSizeYSize();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlacementGrid
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlacementGuide
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPolarGrid : IPlacementGrid, IPlacementGuide
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlacementGuideLine : IPlacementGuide
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlacementGuideSnapPoint : IPlacementGuide
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlacementGridIterator
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRealPlacementGuideIterator
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInsightForm
    {
    }

    public enum TPanelMode
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Board4
    {
        object AddLayerPairEx(Basic.TV7_Layer argV7_l1, Basic.TV7_Layer argV7_l2, RT_PCB.TDrillLayerPairType argDrillPairType); // return type not evident from the callers
        void BeginModify();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanClearLayerPair(Basic.TV7_Layer argLayerA, Basic.TV7_Layer argLayerB, [MarshalAs(UnmanagedType.I1)] bool argSilent);
        void CancelPrimaryWarehouseRegistration(RT_PCB.IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ClearLayer(Basic.TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argSilent);
        void DeleteLayerPair(int argI);
        void EndModify();
        PCBInterfaces.IPCB_BoardLayerSetManager2 GetState_BoardLayerSetManager();
        PCBInterfaces.IPCB_Board4 GetState_BoardOutline();
        Basic.TV7_Layer GetState_CurrentLayerV7();
        int GetState_DrillLayerPairsCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FileName();
        GraphicalInterface.IPCBGraphicalViewInterface GetState_GraphicalView();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsLibrary();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerIsUsed(Basic.TV7_Layer argLayer);
        object GetState_LayerPair(int argI); // return type not evident from the callers
        RT_PCB.IPCB_LayerStack GetState_LayerStack();
        RT_PCB.IPCB_LayerStack_V7 GetState_LayerStack_V7();
        RT_PCB.IPCB_MasterLayerStack2 GetState_MasterStack();
        RT_PCB.IPCB_MechanicalLayerPairs GetState_MechanicalPairs();
        RT_PCB.IPCB_Sheet GetState_PCBSheet();
        Basic.TV7_Layer GetState_RouteToolPathLayer();
        void GraphicallyInvalidate();
        RT_PCB.IPCB_LayerObjectIterator LayerIterator();
        RT_PCB.IPCB_LayerObjectIterator LayerIterator_IncludeNonEditable();
        [return: MarshalAs(UnmanagedType.BStr)]
        string LayerName(Basic.TV7_Layer argLayer);
        void LayerSetsManager_UpdateCurrentLayerSet();
        RT_PCB.IPCB_LayerObjectIterator MechanicalLayerIterator();
        void RemovePCBObject(RT_PCB.IPCB_Primitive argPullbackPrimitive);
        void RepositionPrimitivesFromLayerToLayer(Basic.TV7_Layer argTV7Layer, Basic.TV7_Layer argValue1);
        void SetState_CurrentLayerV7(Basic.TV7_Layer argValue);
        void SetState_DocumentHasChanged();
        void SetState_IsLocked([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetState_RouteToolPathLayer(Basic.TV7_Layer argLayer);
        RT_PCB.IPCB_Primitive UnionManager_GetItem(int argI);
        int UnionManager_ItemsCount();
        void UpdateDataAfterLayersChanged([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void Update_PCBGraphicalView([MarshalAs(UnmanagedType.I1)] bool argValue0, [MarshalAs(UnmanagedType.I1)] bool argValue1);
        void ViewManager_FullUpdate();
        void ViewManager_UpdateLayerTabs();
        void ViewManager_UpdateViews();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPanelGroupView
    {
        void Invalidate();
        void SetBoard(IPCB_Board2 argPreviewBoard);
        void SetState_GraphicalInterface(object argGraphicalInterface);
        void SetState_Group(IPCB_Group2 argPreviewGroup);
        void SetState_VisibleLayers(RT_PCB.IPCB_LayerSet argLayerSet);
        void SetState_ZoomOnGroup(IPCB_Group2 argPreviewGroup);
    }
}
