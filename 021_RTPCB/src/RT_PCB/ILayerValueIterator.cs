/*
 * IUnknown-based COM interface that extends IPCB_LayerIterator with stepping, a Layer accessor and
 * several AddFilter_ methods. Declaration order fixes each method's vtable slot, so the members
 * must stay in this order to match the native object.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [Guid("85688C02-3D25-4029-A5F5-A3F70AF20A2B")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface ILayerValueIterator : IPCB_LayerIterator
  {
    /// <summary>
    /// First and Next each return a bool marshaled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool First();
    void SetBeforeFirst();
    [return: MarshalAs(UnmanagedType.I1)]
    bool Next();
    Basic.TV7_Layer Layer();
    /// <summary>
    /// Each AddFilter_ method returns an IPCB_LayerIterator interface pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_SignalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_ElectricalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_InternalPlaneLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_MechanicalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_MiscLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerIterator AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
    /// <summary>
    /// The parameterless DoNotUse_ members still fill their vtable slots in order.
    /// </summary>
    void DoNotUse_AddFilter_LayerSet_10();
    void DoNotUse_GetValue_0();
    void DoNotUse_SetValue_1();
  }
}
