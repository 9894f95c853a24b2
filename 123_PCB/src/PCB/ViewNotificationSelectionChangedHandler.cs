/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_SelectionChanged, with a
 * constructor that only gives the callback to the base class.
 */
namespace PCB
{
    public class ViewNotificationSelectionChangedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_SelectionChanged>
    {
        public ViewNotificationSelectionChangedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_SelectionChanged> handler) : base(handler) {}
    }
}
