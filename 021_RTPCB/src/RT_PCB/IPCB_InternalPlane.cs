/*
 * Declares the COM contract for an internal plane layer. The CLR lays out the vtable only from
 * members declared in this interface, so the first ten declarations repeat IPCB_LayerObject's
 * members in the same order. The copper thickness pair follows, and then four members for
 * pull-back distance and net name.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("3412645A-729D-45CF-BABE-86CB4D736107")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_InternalPlane : IPCB_ElectricalLayer, IPCB_PhysicalLayer, IPCB_LayerObject
    {
        new IntPtr I_ObjectAddress();
        
        new string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsedByPrims();
        
        new void SetState_LayerName(string argName);
        new void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        new TV7_Layer V7_LayerID();
        new TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInLayerStack();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
        new int GetState_CopperThickness();
        new void SetState_CopperThickness(int argValue);
        /// <summary>
        /// The pull-back distance is a plain int, and the net name uses default string marshalling.
        /// </summary>
        int GetState_PullBackDistance();
        string GetState_NetName();
        void SetState_PullBackDistance(int argDist);
        void SetState_NetName(string argName);
    }
}
