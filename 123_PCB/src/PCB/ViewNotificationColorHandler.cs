/*
 * Wraps an IViewNotification_Color callback in DXP.FilteredNotificationHandler; the constructor
 * passes it straight through to the base.
 */
namespace PCB
{
    public class ViewNotificationColorHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Color>
    {
        public ViewNotificationColorHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Color> handler) : base(handler) {}
    }
}
