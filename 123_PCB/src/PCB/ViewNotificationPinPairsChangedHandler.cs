/*
 * Binds an IViewNotification_PinPairsChanged callback to DXP.FilteredNotificationHandler; the
 * constructor just forwards it to the base class.
 */
namespace PCB
{
    public class ViewNotificationPinPairsChangedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_PinPairsChanged>
    {
        public ViewNotificationPinPairsChangedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_PinPairsChanged> handler) : base(handler) {}
    }
}
