/*
 * Callback interface the publisher calls once per notification, passing that notification as an In
 * interface reference.
 */
using System.Runtime.InteropServices;

namespace RT_MBA.Notifications;

[Guid("42578CB0-E57F-463B-848D-8E947F816A2A")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_NotificationSubscriber
{
    void ReceiveNotification([In][MarshalAs(UnmanagedType.Interface)] IMBA_Notification argNotification);
}
