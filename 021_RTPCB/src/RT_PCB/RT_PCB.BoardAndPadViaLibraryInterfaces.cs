using System;
using System.Runtime.InteropServices;

// Host types of RT_PCB that the parts refer to; members are those the code calls.
namespace RT_PCB
{
    /// <summary>
    /// The PCB document: board outline, layers, primitives and their iterators.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Board
    {
        RT_PCB.IPCB_BoardIterator BoardIterator_Create();
        void BoardIterator_Destroy(ref RT_PCB.IPCB_BoardIterator argIterator);
        RT_PCB.IPCB_LayerObjectIterator ElectricalLayerIterator();
        System.Collections.Generic.IEnumerable<RT_PCB.IPCB_Primitive> GetBoardPrimitives();
        RT_PCB.IPCB_PadViaTemplate GetPadViaTemplateForPrimitive(RT_PCB.IPCB_Primitive argPrimitive);
        RT_PCB.TUnit GetState_DisplayUnit();
        int GetState_DrillLayerPairsCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FileName();
        RT_PCB.IPCB_DrillLayerPair GetState_LayerPair(int argI);
        RT_PCB.IPCB_LayerStack GetState_LayerStack();
        RT_PCB.IPCB_LayerStack_V7 GetState_LayerStack_V7();
        RT_PCB.IPCB_MasterLayerStack GetState_MasterStack();
        RT_PCB.IPCB_PadViaLibrary GetState_PadViaCache();
        RT_PCB.IPCB_PadViaLibrary GetState_PadViaLibrary();
        uint GetState_ViewConfigColor3D(Basic.TV7_Layer argLayer);
        int GetState_XOrigin();
        int GetState_YOrigin();
        void GetState_ZTopBottom(out float argZ_Top, out float argZ_Bottom);
        System.IntPtr I_ObjectAddress();
        RT_PCB.IPCB_LayerObjectIterator InternalPlaneLayerIterator();
        RT_PCB.IPCB_LayerObjectIterator LayerIterator();
        RT_PCB.IPCB_LayerObjectIterator LayerIterator_IncludeNonEditable();
        RT_PCB.IPCB_LayerObjectIterator MechanicalLayerIterator();
        RT_PCB.IPCB_LayerObjectIterator SignalLayerIterator();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PadViaTemplate
    {
        RT_PCB.IPCB_Primitive CreatePrimitive();
        System.IntPtr I_ObjectAddress();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PadViaTemplateLink
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PadViaLibrary
    {
        RT_PCB.IPCB_PadViaTemplate FindTemplate([MarshalAs(UnmanagedType.BStr)] string argId);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PadViaLibraryManager
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNeedUpdate();
        void LockUpdates();
        void SetNeedUpdate([MarshalAs(UnmanagedType.I1)] bool argNeedUpdate);
        void UnlockUpdates();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PadViaPainterView
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DrillLayerPair
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBackdrill();
        RT_PCB.IPCB_LayerObject GetState_StartLayer();
        RT_PCB.IPCB_LayerObject GetState_StopLayer();
        RT_PCB.TDrillLayerPairType GetState_DrillLayerPairType();
        /// <summary>The ids of the substacks the pair belongs to, separated by '|'.</summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Substacks_ToString();
        void AddToSubstack([MarshalAs(UnmanagedType.BStr)] string argSubstackId);
        void DeleteFromAllSubstacks();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_AccordionMakerSettings
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelProperties_Base
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DBodyHitInfo
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ColorID
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Texture
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ExpressionManager
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_AbstractObject
    {
    }

}
