/*
 * Carries a dialog request through the messaging infrastructure: the kind of dialog and an
 * optional sender.
 */
namespace Melnotro.Designer.SystemDesign.UI.Messages
{
    using global::Infrastructure.Messaging.Interfaces;

    public class DialogMessage : IMessage
    {
        /// <summary>
        /// Used when no sender is relevant; Sender is then null.
        /// </summary>
        public DialogMessage(DialogMessageType messageType)
            : this(null, messageType)
        {
        }

        public DialogMessage(object sender, DialogMessageType messageType)
        {
            this.Sender = sender;
            this.MessageType = messageType;
        }

        public DialogMessageType MessageType { get; }

        public object Sender { get; }
    }
}
