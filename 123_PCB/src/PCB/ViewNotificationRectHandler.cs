/*
 * Wraps an IViewNotification_Rect callback in DXP.FilteredNotificationHandler; the constructor
 * only passes it on.
 */
namespace PCB
{
    public class ViewNotificationRectHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Rect>
    {
        public ViewNotificationRectHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Rect> handler) : base(handler) {}
    }
}
