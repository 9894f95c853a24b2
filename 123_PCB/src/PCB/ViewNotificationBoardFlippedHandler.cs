/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_BoardFlipped; the constructor
 * forwards its callback to the base class unchanged.
 */
namespace PCB
{
    public class ViewNotificationBoardFlippedHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_BoardFlipped>
    {
        public ViewNotificationBoardFlippedHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_BoardFlipped> handler) : base(handler) {}
    }
}
