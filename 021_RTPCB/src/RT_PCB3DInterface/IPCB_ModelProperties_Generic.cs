/*
 * Extends IPCB_ModelProperties_Base as an IUnknown-based COM interface that adds MeshPartIterator,
 * the way in to the model's mesh parts and their faces.
 */
using System.Runtime.InteropServices;
using RT_PCB;
namespace RT_PCB3DInterface
{
    [ComVisible(true), Guid("91155A8A-A0B3-4584-87A2-7900CCC599EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelProperties_Generic : IPCB_ModelProperties_Base
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MeshPartIterator MeshPartIterator();
    }
}
