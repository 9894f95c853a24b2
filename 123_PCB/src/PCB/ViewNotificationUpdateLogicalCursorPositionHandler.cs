/*
 * Binds a callback for IViewNotification_UpdateLogicalCursorPosition to
 * DXP.FilteredNotificationHandler, and the constructor does nothing beyond handing it to the base
 * class.
 */
namespace PCB
{
    public class ViewNotificationUpdateLogicalCursorPositionHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_UpdateLogicalCursorPosition>
    {
        public ViewNotificationUpdateLogicalCursorPositionHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_UpdateLogicalCursorPosition> handler) : base(handler) {}
    }
}
