/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_RotatedRect, handing the
 * supplied callback directly to the base constructor.
 */
namespace PCB
{
    public class ViewNotificationRotatedRectHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_RotatedRect>
    {
        public ViewNotificationRotatedRectHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_RotatedRect> handler) : base(handler) {}
    }
}
