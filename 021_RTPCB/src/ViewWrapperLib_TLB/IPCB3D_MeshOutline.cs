using System;
using System.Runtime.InteropServices;

// Host types of ViewWrapperLib_TLB that the parts refer to; members are those the code calls.
namespace ViewWrapperLib_TLB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB3D_MeshOutline
    {
    }

}
