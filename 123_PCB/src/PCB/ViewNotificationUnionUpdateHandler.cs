/*
 * Specializes DXP.FilteredNotificationHandler for IViewNotification_UnionUpdate; the constructor
 * only forwards the callback to the base.
 */
namespace PCB
{
    public class ViewNotificationUnionUpdateHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_UnionUpdate>
    {
        public ViewNotificationUnionUpdateHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_UnionUpdate> handler) : base(handler) {}
    }
}
