/*
 * Declares a COM-visible, IUnknown-based interface through which managed code reads and sets an
 * electrical layer's name, its use by primitives and its copper thickness in native code. The
 * runtime lays out the vtable from these members in declaration order, so reordering them
 * misroutes calls.
 */
using System;
using System.Runtime.InteropServices;
using pcb = RT_PCB;

namespace RT_PCB 
{
    [Guid("93EB99F1-A0DE-4745-98FF-CC0EBB962392")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ElectricalLayer : IPCB_PhysicalLayer, IPCB_LayerObject
    {
        /// <summary>
        /// Base members are restated with new because the runtime gives an IUnknown interface no
        /// vtable slots for inherited members.
        /// </summary>
        new System.IntPtr I_ObjectAddress();

        string GetState_LayerName();

        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UsedByPrims();

        void SetState_LayerName(string argName); // AnsiString
        void SetState_UsedByPrims([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new Basic.TV7_Layer V7_LayerID();
        new RT_PCB.TV6_Layer V6_LayerID();

        [return: MarshalAs(UnmanagedType.Interface)]
        new pcb.IPCB_LayerStackBase LayerStack();
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool IsInLayerStack();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LayerDisplayName(pcb.TLayerNameDisplayMode argValue); // dxp AnsiString

        // Extensions
        int GetState_CopperThickness();
        void SetState_CopperThickness(int argValue);
    }
}
