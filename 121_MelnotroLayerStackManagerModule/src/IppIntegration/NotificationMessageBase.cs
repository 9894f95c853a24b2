using Melnotro.Infrastructure.Messaging;
using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.IppIntegration
{
    /// <summary>
    /// Basic class for layer stack manager notify message for IPP
    /// </summary>
    public class NotificationMessageBase : MessageBase, INotification, Integrations.INotificationMessage
    {
        /// <summary>
        /// Create instance of <see cref="NotificationMessageBase"/>
        /// </summary>
        public NotificationMessageBase() : base(null)
        {
        }

        /// <summary>
        /// Create instance of <see cref="NotificationMessageBase"/>
        /// </summary>
        public NotificationMessageBase(object sender) : base(sender)
        {
            
        }
    }
}
