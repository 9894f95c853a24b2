/*
 * Binds a callback for IViewNotification_ScreenDisplay to DXP.FilteredNotificationHandler; the
 * constructor does no more than forward it.
 */
namespace PCB
{
    public class ViewNotificationScreenDisplayHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_ScreenDisplay>
    {
        public ViewNotificationScreenDisplayHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_ScreenDisplay> handler) : base(handler) {}
    }
}
