/*
 * Wraps an IViewNotification_Line callback in DXP.FilteredNotificationHandler, forwarding it to
 * the base.
 */
namespace PCB
{
    public class ViewNotificationLineHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Line>
    {
        public ViewNotificationLineHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Line> handler) : base(handler) {}
    }
}
