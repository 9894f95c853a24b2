/*
 * Wraps a callback for IViewNotification_Arc in a DXP filtered notification handler, adding no
 * logic.
 */
namespace PCB
{
    public class ViewNotificationArcHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Arc>
    {
        public ViewNotificationArcHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Arc> handler) : base(handler) {}
    }
}
