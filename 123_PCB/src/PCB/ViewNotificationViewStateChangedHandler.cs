/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_ViewStateChanged, forwarding
 * the given callback to the base constructor without extra logic.
 */
namespace PCB
{
    public class ViewNotificationViewStateChangedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_ViewStateChanged>
    {
        public ViewNotificationViewStateChangedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_ViewStateChanged> handler) : base(handler) {}
    }
}
