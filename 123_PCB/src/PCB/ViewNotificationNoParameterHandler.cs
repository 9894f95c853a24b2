/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_NoParameter; its only work is
 * forwarding the callback to the base constructor.
 */
namespace PCB
{
    public class ViewNotificationNoParameterHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_NoParameter>
    {
        public ViewNotificationNoParameterHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_NoParameter> handler) : base(handler) {}
    }
}
