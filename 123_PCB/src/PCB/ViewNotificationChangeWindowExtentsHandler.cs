/*
 * Binds a callback for IViewNotification_ChangeWindowExtents to DXP.FilteredNotificationHandler;
 * the constructor only hands the callback to the base class.
 */
namespace PCB
{
    public class ViewNotificationChangeWindowExtentsHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_ChangeWindowExtents>
    {
        public ViewNotificationChangeWindowExtentsHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_ChangeWindowExtents> handler) : base(handler) {}
    }
}
