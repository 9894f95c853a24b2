using System;
using System.Runtime.InteropServices;

// Host types of SchViewNotifications (schematic view notifications) that the parts refer to; members are those the code calls.
namespace SchViewNotifications
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IViewNotification_NoParameter
    {
    }
}
