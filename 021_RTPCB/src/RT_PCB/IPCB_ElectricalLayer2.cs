/*
 * Declares a second COM-visible, IUnknown-based interface over an electrical layer, with its own
 * Guid. It restates the same inherited layer members and then adds copper orientation accessors,
 * where the first interface adds copper thickness.
 */
using System;
using System.Runtime.InteropServices;
using pcb = RT_PCB;

namespace RT_PCB 
{
     /// <summary>
     /// Casting a native object to this interface asks QueryInterface for this Guid, so the object
     /// must implement it.
     /// </summary>
     [Guid("2945447D-F305-467B-8716-6F35E660D6FB")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ElectricalLayer2 : IPCB_PhysicalLayer, IPCB_LayerObject
    {
        new System.IntPtr I_ObjectAddress();
        new string GetState_LayerName();

        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetState_UsedByPrims();
        new void SetState_LayerName(string argName); // AnsiString
        new void SetState_UsedByPrims([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new Basic.TV7_Layer V7_LayerID();
        new pcb.TV6_Layer V6_LayerID();

        [return: MarshalAs(UnmanagedType.Interface)]
        new pcb.IPCB_LayerStackBase LayerStack();
        [return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool IsInLayerStack();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_LayerDisplayName(pcb.TLayerNameDisplayMode argValue); // dxp AnsiString

        // RT15
        TCopperOrientation GetState_CopperOrientation();
        /// <summary>
        /// The orientation pair comes after every restated member, so adding members at the end
        /// keeps the existing slots in place.
        /// </summary>
        void SetState_CopperOrientation(TCopperOrientation argValue); 
    }
}
