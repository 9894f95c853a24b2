/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_DisplayMode, giving the
 * supplied callback unchanged to the base constructor.
 */
namespace PCB
{
    public class ViewNotificationDisplayModeHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_DisplayMode>
    {
        public ViewNotificationDisplayModeHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_DisplayMode> handler) : base(handler) {}
    }
}
