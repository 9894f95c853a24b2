/*
 * Binds a callback for IViewNotification_ChangeWindowCenter to DXP.FilteredNotificationHandler,
 * with the constructor doing nothing beyond passing it to the base.
 */
namespace PCB
{
    public class ViewNotificationChangeWindowCenterHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_ChangeWindowCenter>
    {
        public ViewNotificationChangeWindowCenterHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_ChangeWindowCenter> handler) : base(handler) {}
    }
}
