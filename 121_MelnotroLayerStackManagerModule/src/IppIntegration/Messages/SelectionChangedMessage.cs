using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Messages
{
    /// <summary>
    /// Basic class for layer stack manager selection change notification message for IPP
    /// </summary>
    public class SelectionChangedMessage : NotificationMessageBase,
        ILsmSelectionChangedMessage,
        IViewNotification
    {
        public SelectionChangedMessage()
        {
        }

        public SelectionChangedMessage(object sender)
            : base(sender)
        {
        }

        /// <summary>
        /// Implemented explicitly, so GetCode is reachable only through IViewNotification.
        /// </summary>
        int IViewNotification.GetCode()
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
            // Shared with EntityChangedMessage; the code, not this string, separates the two.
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
            // 0 marks a selection change; EntityChangedMessage uses 1.
            return 0;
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
