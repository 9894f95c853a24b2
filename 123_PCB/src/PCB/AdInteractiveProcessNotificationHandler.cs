/*
 * Specializes DXP.FilteredNotificationHandler for IADInteractiveProcessNotification, forwarding
 * the given callback unchanged to the base constructor.
 */
namespace PCB
{
    public class AdInteractiveProcessNotificationHandler : DXP.FilteredNotificationHandler<EDP.Common.Notifications.IADInteractiveProcessNotification>
    {
        public AdInteractiveProcessNotificationHandler(DXP.NotificationHandlerCallback<EDP.Common.Notifications.IADInteractiveProcessNotification> handler) : base(handler) {}
    }
}
