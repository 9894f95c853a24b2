/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_NetAdjusted; the constructor
 * gives the callback directly to the base class.
 */
namespace PCB
{
    public class ViewNotificationNetAdjustedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_NetAdjusted>
    {
        public ViewNotificationNetAdjustedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_NetAdjusted> handler) : base(handler) {}
    }
}
