/*
 * Declares the COM binding for an iterator over a footprint library's primitives. Filters narrow
 * what it yields: an object set, a layer set in several forms, a rectangular area, or all layers.
 * FirstPCBObject and NextPCBObject hand back the matching primitives. Its vtable starts with
 * I_ObjectAddress, and the remaining methods follow in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("E5BF226E-8E2A-46A2-BBFC-89B62B9CF535")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_LibraryIterator : IPCB_AbstractIterator
    {
        /// <summary>
        /// The new modifier re-declares the base member so that it occupies this interface's own
        /// first vtable slot. Without it, the slot would be missing, because inherited members are
        /// not part of a derived COM interface's vtable.
        /// </summary>
        new IntPtr I_ObjectAddress();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive FirstPCBObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive NextPCBObject();
        void SetState_FilterAll();
        void AddFilter_ObjectSet(TObjectSet argObjectSet);
        /// <summary>
        /// COM has no overloading, so each of these overloads is a separate slot chosen by
        /// position, not by name. This one passes a pointer to a read-only TV6_LayerSet struct.
        /// </summary>
        void AddFilter_LayerSet([In] ref TV6_LayerSet argLayerSet);
        void AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
        /// <summary>
        /// The method takes no arguments, and its slot keeps every later method at its native
        /// position.
        /// </summary>
        void DoNotUse_AddFilter_LayerSet_7();
        void AddFilter_IPCB_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
        /// <summary>
        /// LPArray passes the managed array as a pointer to its first element.
        /// </summary>
        void AddFilter_LayerSetA([MarshalAs(UnmanagedType.LPArray)] Basic.TV7_Layer[] argLayerSet);
        /// <summary>
        /// The two corners are passed as four ints in x1, y1, x2, y2 order.
        /// </summary>
        void AddFilter_Area(int argx1, int argy1, int argx2, int argy2);
        void AddFilter_AllLayers();
    }
}
