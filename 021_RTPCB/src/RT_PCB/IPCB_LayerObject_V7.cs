/*
 * Declares a layer object contract that combines the electrical, physical and base layer
 * interfaces. The ten IPCB_LayerObject members lead, followed by copper thickness and Dielectric.
 * After them come per-board display state, a LayerID returning TV6_Layer and a further display
 * name. Because the vtable follows declaration order, the native object must match this sequence
 * exactly.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("51ACB0E4-61AC-4DFD-AB00-808AE3A8C4D4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerObject_V7 : IPCB_ElectricalLayer, IPCB_PhysicalLayer, IPCB_LayerObject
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
        
        new int GetState_CopperThickness();
        
        new void SetState_CopperThickness(int argValue);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_DielectricObject Dielectric();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsDisplayed([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        
        TV6_Layer LayerID();
        
        void SetState_IsDisplayed([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard, [MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The name comes back as a BSTR, which the marshaler turns into a managed string and then
        /// frees.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerOriginalDispalayName();
    }
}
