/*
 * COM iterator over PCB primitives. It filters by object set, layer set, area or all layers, and
 * FirstPCBObject and NextPCBObject each return an IPCB_Primitive interface.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [Guid("77830EF0-EF6B-486B-B8F9-0F9D18BE8EC5")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_AbstractIterator
  {
    IntPtr I_ObjectAddress();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive FirstPCBObject();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive NextPCBObject();
    void SetState_FilterAll();
    void AddFilter_ObjectSet(TObjectSet argObjectSet);
    void AddFilter_LayerSet([In] ref TV6_LayerSet argLayerSet);
    /// <summary>
    /// Each AddFilter_LayerSet overload takes its own vtable slot, in declaration order.
    /// </summary>
    void AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
    void DoNotUse_AddFilter_LayerSet_7();
    void AddFilter_IPCB_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
    /// <summary>
    /// The layer array is marshaled as a pointer to its first element.
    /// </summary>
    void AddFilter_LayerSetA([MarshalAs(UnmanagedType.LPArray)] Basic.TV7_Layer[] argLayerSet);
    void AddFilter_Area(int argx1, int argy1, int argx2, int argy2);
    void AddFilter_AllLayers();
  }
}
