/*
 * Binds a callback for IViewNotification_SelectionFilterChanged to
 * DXP.FilteredNotificationHandler; the constructor forwards that callback to the base class
 * unchanged.
 */
namespace PCB
{
    public class ViewNotificationSelectionFilterChangedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_SelectionFilterChanged>
    {
        public ViewNotificationSelectionFilterChangedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_SelectionFilterChanged> handler) : base(handler) {}
    }
}
