/*
 * Bus that propagates notifications and registers or unregisters receivers for delivery.
 */
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server.Notifications
{
    public interface INotificationBus
    {
        void Propagate(INotification notification);
        void Register(INotifiable receiver);
        void Unregister(INotifiable receiver);
    }
}
