/*
 * Ties DXP.FilteredNotificationHandler to IPCBNotification, handing the callback straight to the
 * base.
 */
namespace PCB
{
    public class PcbNotificationHandler : DXP.FilteredNotificationHandler<PCBNotifications.IPCBNotification>
    {
        public PcbNotificationHandler(DXP.NotificationHandlerCallback<PCBNotifications.IPCBNotification> handler) : base(handler) {}
    }
}
