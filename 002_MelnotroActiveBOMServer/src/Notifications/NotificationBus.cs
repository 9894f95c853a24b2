/*
 * Delivers each notification to every registered receiver; SingleInstance is the shared bus. A
 * HashSet holds the receivers, so registering the same one twice still delivers once.
 */
using System.Collections.Generic;
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server.Notifications
{
    public class NotificationBus : INotificationBus
    {
        public static INotificationBus SingleInstance { get; } = new NotificationBus();

        private readonly HashSet<INotifiable> receivers = new HashSet<INotifiable>();

        public void Propagate(INotification notification)
        {
            // Delivery follows HashSet iteration order, not registration order.
            foreach (var receiver in receivers)
                receiver.ReceiveNotification(notification);
        }

        public void Register(INotifiable receiver)
        {
            receivers.Add(receiver);
        }

        public void Unregister(INotifiable receiver)
        {
            receivers.Remove(receiver);
        }
    }
}
