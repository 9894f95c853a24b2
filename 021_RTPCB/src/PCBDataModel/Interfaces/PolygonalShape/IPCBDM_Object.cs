using System;
using System.Runtime.InteropServices;

// Host types of PCBDataModel.Interfaces.PolygonalShape that the parts refer to; members are those the code calls.
namespace PCBDataModel.Interfaces.PolygonalShape
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBDM_Object
    {
    }

}
