/*
 * Specializes the DXP filtered notification handler for IViewNotification_Layer, passing the
 * callback on without further logic.
 */
namespace PCB
{
    public class ViewNotificationLayerHandler : DXP.FilteredNotificationHandler<PCBViewNotificationsInterface.IViewNotification_Layer>
    {
        public ViewNotificationLayerHandler(DXP.NotificationHandlerCallback<PCBViewNotificationsInterface.IViewNotification_Layer> handler) : base(handler) {}
    }
}
