/*
 * Declares a COM vtable interface, extending RT_PCB.IPCB_BoardLayerSet, through which managed code
 * reads and writes one layer set's name, layers, active layer, view-from-bottom flag, and locked
 * and current state. The name, layers, active layer and view-from-bottom come as getter and setter
 * pairs, while locked and current are read-only here.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BA8D3E9C-4C2D-4AAD-AA5B-C14B0CB22CF9")]
    public interface IPCB_BoardLayerSet2 : RT_PCB.IPCB_BoardLayerSet
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerSet GetLayers();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsLocked();

        /// <summary>
        /// The address comes back as a raw native pointer, and IntPtr carries no reference counting
        /// or lifetime of its own.
        /// </summary>
        IntPtr I_ObjectAddress();

        Basic.TV7_Layer GetState_ActiveLayer();

        void SetState_ActiveLayer(Basic.TV7_Layer argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ViewFromBottom();

        void SetState_ViewFromBottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsCurrent();

        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetLayers([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argValue);
    }

}
