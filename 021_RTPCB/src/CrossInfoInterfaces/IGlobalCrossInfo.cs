/*
 * Lets a caller add and remove an ICodeExplorerHandler through an IUnknown-based COM interface,
 * with each handler passed as an interface pointer.
 */
using System.Runtime.InteropServices;

namespace CrossInfoInterfaces
{
    [Guid("9BE8DFF3-01B4-4009-86AB-1AEEF607C327")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IGlobalCrossInfo
    {
        void RegisterCodeExplorerHandler([In, MarshalAs(UnmanagedType.Interface)] ICodeExplorerHandler argHandler);
        void UnRegisterCodeExplorerHandler([In, MarshalAs(UnmanagedType.Interface)] ICodeExplorerHandler argHandler);
    }
}
