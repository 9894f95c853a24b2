/*
 * Wraps a callback for IViewNotification_Octagon in DXP.FilteredNotificationHandler, passing it to
 * the base unchanged.
 */
namespace PCB
{
    public class ViewNotificationOctagonHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Octagon>
    {
        public ViewNotificationOctagonHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Octagon> handler) : base(handler) {}
    }
}
