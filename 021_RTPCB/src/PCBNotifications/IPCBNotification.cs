using System;
using System.Runtime.InteropServices;

// Host types of PCBNotifications that the parts refer to; members are those the code calls.
namespace PCBNotifications
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBNotification
    {
        PCBInterfaces.IPCB_Board4 GetBoard();
        object GetCode(); // return type not evident from the callers
    }
}
