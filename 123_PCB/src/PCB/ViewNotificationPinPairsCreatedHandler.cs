/*
 * Binds an IViewNotification_PinPairsCreated callback to DXP.FilteredNotificationHandler, and the
 * constructor hands it unchanged to the base.
 */
namespace PCB
{
    public class ViewNotificationPinPairsCreatedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_PinPairsCreated>
    {
        public ViewNotificationPinPairsCreatedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_PinPairsCreated> handler) : base(handler) {}
    }
}
