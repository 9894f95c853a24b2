/*
 * Declares a second internal plane contract under its own GUID, with the same sixteen members as
 * IPCB_InternalPlane in the same order and with the same marshalling. The two vtables therefore
 * line up slot for slot.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("B9FE717C-6463-4DB6-97C8-5C5C58A85CA9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_InternalPlane_V7 : IPCB_InternalPlane, IPCB_ElectricalLayer, IPCB_PhysicalLayer, IPCB_LayerObject
    {
        
        /// <summary>
        /// Every member here is marked new, so a call through an IPCB_InternalPlane_V7 reference
        /// uses this interface's slots rather than those of its bases.
        /// </summary>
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
        
        new int GetState_CopperThickness();
        
        new void SetState_CopperThickness(int argValue);
        
        new int GetState_PullBackDistance();

        new string GetState_NetName();

        new void SetState_PullBackDistance(int argDist);
        
        new void SetState_NetName(string argName);
    }
}
