/*
 * Specializes the DXP filtered notification handler for IFastCrossSelectNotification; its
 * constructor only passes the callback on.
 */
namespace PCB
{
    public class FastCrossSelectNotificationHandler : DXP.FilteredNotificationHandler<EDP.Common.Notifications.IFastCrossSelectNotification>
    {
        public FastCrossSelectNotificationHandler(DXP.NotificationHandlerCallback<EDP.Common.Notifications.IFastCrossSelectNotification> handler) : base(handler) {}
    }
}
