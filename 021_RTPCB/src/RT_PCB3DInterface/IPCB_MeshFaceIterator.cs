/*
 * Declares an IUnknown-based COM iterator over a mesh part's faces, with First and Next each
 * returning an IPCB_3DSimpleMesh.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("84AA1583-6984-4488-86A6-3C6886CEDDA3"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MeshFaceIterator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DSimpleMesh First();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DSimpleMesh Next();
    }
}
