/*
 * Specializes the DXP filtered notification handler for IViewNotification_Primitive, forwarding
 * the callback with no added logic.
 */
namespace PCB
{
    public class ViewNotificationPrimitiveHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Primitive>
    {
        public ViewNotificationPrimitiveHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Primitive> handler) : base(handler) {}
    }
}
