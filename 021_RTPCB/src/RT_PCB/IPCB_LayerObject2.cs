/*
 * Extends the layer object contract under its own GUID. The ten IPCB_LayerObject members come
 * first again, in the same order. An Id string and a get/set pair for single-layer display mode
 * then take the next three slots.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("EFE3399C-91A1-4F1E-8BD2-4FDDE914D243")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerObject2 : IPCB_LayerObject
    {
        new IntPtr I_ObjectAddress();
        new string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_UsedByPrims();
        new void SetState_LayerName(string argName);
        new void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        new TV7_Layer V7_LayerID();
        new TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsInLayerStack();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
        /// <summary>
        /// Id uses default string marshalling, unlike GetState_LayerDisplayName, which names BStr
        /// explicitly.
        /// </summary>
        string Id();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayInSingleLayerMode();
        void SetState_DisplayInSingleLayerMode([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
