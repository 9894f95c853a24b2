/*
 * Declares an IUnknown-based COM iterator over mesh parts, with FirstPart and NextPart each
 * returning an IPCB_MeshPart.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("89172781-4B72-4E29-901A-6A5374664E34"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MeshPartIterator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MeshPart FirstPart();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MeshPart NextPart();
    }
}
