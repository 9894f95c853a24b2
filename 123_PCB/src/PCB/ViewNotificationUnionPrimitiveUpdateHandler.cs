/*
 * Wraps an IViewNotification_UnionPrimitiveUpdate callback in DXP.FilteredNotificationHandler, and
 * the constructor passes it straight to the base class.
 */
namespace PCB
{
    public class ViewNotificationUnionPrimitiveUpdateHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_UnionPrimitiveUpdate>
    {
        public ViewNotificationUnionPrimitiveUpdateHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_UnionPrimitiveUpdate> handler) : base(handler) {}
    }
}
