/*
 * Declares the COM vtable of an iterator that yields board primitives through FirstPCBObject and
 * NextPCBObject. It accepts filters by object set, by layer set in several forms, and by a
 * rectangular area.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("619884CB-5BEE-4FB8-AC93-67D9D22605DA")]
    public interface IPCB_SpatialIterator : IPCB_AbstractIterator
    {
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive FirstPCBObject();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive NextPCBObject();
        void SetState_FilterAll();
        void AddFilter_ObjectSet(TObjectSet argObjectSet);
        void AddFilter_LayerSet([In] ref TV6_LayerSet argLayerSet);
        void AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
        /// <summary>
        /// This method takes no arguments but still holds a vtable slot, and removing it would
        /// shift AddFilter_IPCB_LayerSet and every later method onto the wrong native function.
        /// </summary>
        void DoNotUse_AddFilter_LayerSet_7();
        void AddFilter_IPCB_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
        void AddFilter_LayerSetA([MarshalAs(UnmanagedType.LPArray)] Basic.TV7_Layer[] argLayerSet);
        void AddFilter_Area(int argx1, int argy1, int argx2, int argy2);
        void AddFilter_AllLayers();
    }
}
