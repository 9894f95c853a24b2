/*
 * Subscription point for notifications. A subscriber registers for all kinds with Subscribe, or
 * for only the kinds in a set with SubscribeFiltered, and is removed with Unsubscribe. Delivery
 * goes through the subscriber's ReceiveNotification.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.Notifications;

[Guid("406864E5-0D1B-47CF-8281-81CD4119F728")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_NotificationPublisher
{
    void Subscribe([In][MarshalAs(UnmanagedType.Interface)] IMBA_NotificationSubscriber argNotificationSubscriber);

    void SubscribeFiltered([In] TMBA_NotificationKindSet argKindSet, [In][MarshalAs(UnmanagedType.Interface)] IMBA_NotificationSubscriber argNotificationSubscriber);

    void Unsubscribe([In][MarshalAs(UnmanagedType.Interface)] IMBA_NotificationSubscriber argNotificationSubscriber);
}
