/*
 * Declares the base COM contract for a layer object: its raw address, name, use flag, V7 and V6
 * layer IDs, owning layer stack, stack membership and display name, with bools crossing as one
 * byte. Derived layer interfaces repeat these ten members first, in this order.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("F23AB027-2E1D-49C3-BFC6-8FBA03944656")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerObject
    {
        /// <summary>
        /// IntPtr carries no marshalling, so nothing is reference-counted or freed for the caller.
        /// </summary>
        IntPtr I_ObjectAddress();
        string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsedByPrims();
        void SetState_LayerName(string argName);
        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        TV7_Layer V7_LayerID();
        TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInLayerStack();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
    }
}
