using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Messages
{
    /// <summary>
    /// Basic class for layer stack manager entity change notification message for IPP
    /// </summary>
    public class EntityChangedMessage : NotificationMessageBase,
        ILsmEntityChangedMessage,
        IViewNotification
    {
        public EntityChangedMessage()
        {
        }

        public EntityChangedMessage(object sender)
            : base(sender)
        {
        }

        /// <summary>
        /// Matches GetNotificationCode: 1 marks an entity change, against 0 for a selection change.
        /// </summary>
        public int GetCode()
        {
            return this.GetNotificationCode();
        }

        /// <summary>
        /// Gets the notification type.
        /// </summary>
        /// <returns>
        /// The  notification type that is provided as a string.
        /// </returns>
        public string GetNotificationType()
        {
            // Same type string as SelectionChangedMessage; receivers tell the two apart only by
            // the code.
            return "melnotro.dxp.view";
        }

        /// <summary>
        /// Gets the notification code.
        /// </summary>
        /// <returns>
        /// The notification code.
        /// </returns>
        public int GetNotificationCode()
        {
            // Must differ from SelectionChangedMessage's 0 so listeners can tell the kinds apart.
            return 1;
        }

        /// <summary>
        /// Gets additional notification context data.
        /// </summary>
        /// <returns>
        /// Always null.
        /// </returns>
        public object GetNotificationData()
        {
            return null;
        }
    }
}
