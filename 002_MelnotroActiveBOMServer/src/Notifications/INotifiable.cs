/*
 * Implemented by receivers that accept notifications passed to ReceiveNotification.
 */
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server.Notifications
{
    public interface INotifiable
    {
        void ReceiveNotification(INotification notification);
    }
}
