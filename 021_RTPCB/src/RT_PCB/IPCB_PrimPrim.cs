/*
 * Declares an IUnknown-based COM interface with two queries on a pair of primitives passed in as
 * interface pointers. One returns an integer distance that ignores layer, and the other returns a
 * one-byte bool saying whether the two are connected by copper.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F79D37C5-3D31-4A40-9730-FA8C401DCF6F")]
    public interface IPCB_PrimPrim
    {

        int PrimPrimDistance_IgnoreLayer([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive2);


        [return: MarshalAs(UnmanagedType.I1)]
        bool ArePrimsConnectedByCopper([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive2);

    }
}
