/*
 * Specializes the DXP filtered notification handler for IViewNotification_Circle, forwarding the
 * callback with no extra work.
 */
namespace PCB
{
    public class ViewNotificationCircleHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Circle>
    {
        public ViewNotificationCircleHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Circle> handler) : base(handler) {}
    }
}
