/*
 * Binds a callback for IViewNotification_FilterContrastAdjustment to
 * DXP.FilteredNotificationHandler; the constructor does nothing but forward that callback to the
 * base class.
 */
namespace PCB
{
    public class ViewNotificationFilterContrastAdjustmentHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_FilterContrastAdjustment>
    {
        public ViewNotificationFilterContrastAdjustmentHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_FilterContrastAdjustment> handler) : base(handler) {}
    }
}
