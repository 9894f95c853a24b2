using System;
using System.Runtime.InteropServices;

// Host types of PCBInterfaces that the parts refer to; members are those the code calls.
namespace PCBInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Board2 : RT_PCB.IPCB_Board
    {
        void Navigate_Clear();
        void HighlightManager_Clear();
        void Navigate_HighlightGroup(RT_PCB.IPCB_Group argGroup, RT_Workspace.THighlightMethodSet argMethods, [MarshalAs(UnmanagedType.I1)] bool argClearExisting, [MarshalAs(UnmanagedType.I1)] bool argNormal);
        RT_PCB.IPCB_Group Navigate_GetAffectedObjectsList(rt_basic.IInterfaceList argPrimitives);
        IUIManager GetState_UIManager();
        RT_ClientServerInterface.IServerDocument GetState_ServerWindow();
        void ViewManager_GraphicallyInvalidatePrimitive(RT_PCB.IPCB_Primitive argPrimitive);
        void ViewManager_UpdateWindows();
        void ViewManager_UpdateViews();
        void RunViolationReportForRuleSet(ref RT_PCB.TRuleSet argRuleSet);
        void RunViolationReportForRuleSet(ref RT_PCB.TRuleSet argRuleSet, rt_basic.IInterfaceList argRules);
        void ClearViolationsForRuleSet(ref RT_PCB.TRuleSet argRuleSet);
        void ClearViolationsForRuleSet(ref RT_PCB.TRuleSet argRuleSet, rt_basic.IInterfaceList argRules);
        int SortedRules_Count(RT_PCB.TRuleKind argRuleKind);
        rt_basic.IInterfaceList SortedRules(RT_PCB.TRuleKind argRuleKind);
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
    public interface IPCB_Board4 : IPCB_Board2
    {
        RT_PCB.IPCB_DrillLayerPair AddLayerPairEx(Basic.TV7_Layer argV7_l1, Basic.TV7_Layer argV7_l2, RT_PCB.TDrillLayerPairType argDrillPairType);
        void BeginModify();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanClearLayerPair(Basic.TV7_Layer argLayerA, Basic.TV7_Layer argLayerB, [MarshalAs(UnmanagedType.I1)] bool argSilent);
        void CancelPrimaryWarehouseRegistration(RT_PCB.IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ClearLayer(Basic.TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argSilent);
        void DeleteLayerPair(int argI);
        void EndModify();
        PCBInterfaces.IPCB_BoardLayerSetManager2 GetState_BoardLayerSetManager();
        RT_PCB.IPCB_BoardOutline GetState_BoardOutline();
        Basic.TV7_Layer GetState_CurrentLayerV7();
        GraphicalInterface.IPCBGraphicalViewInterface GetState_GraphicalView();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsLibrary();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerIsUsed(Basic.TV7_Layer argLayer);
        new RT_PCB.IPCB_MasterLayerStack2 GetState_MasterStack();
        RT_PCB.IPCB_MechanicalLayerPairs GetState_MechanicalPairs();
        RT_PCB.IPCB_Sheet GetState_PCBSheet();
        Basic.TV7_Layer GetState_RouteToolPathLayer();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string LayerName(Basic.TV7_Layer argLayer);
        void LayerSetsManager_UpdateCurrentLayerSet();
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
    public interface IPCBDocumentInterface
    {
        IPCB_Board2 GetIBoard();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentName();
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

    /// <summary>The PCB editor's dialogs and interactive tools.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIManager
    {
        void RunZoomControl(GraphicalInterface.IPCBGraphicalViewInterface argView, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunEditSingleRule(IntPtr argParentWindow, RT_PCB.IPCB_Rule argRule, IPCB_Board2 argBoard, GraphicalInterface.IPCBGraphicalViewInterface argView);
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditWaivedViolationInfo(ref RT_PCB.IPCB_WaivedViolationInfo argInfo);
    }
}
