using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Infrastructure.Messaging.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages
{
    /// <summary>
    /// Published when a command transaction on a drawing document ends, whether it completed or was
    /// canceled.
    /// </summary>
    public class CommandTransactionCompletedMessage : IMessage
    {
        /// <summary>
        /// Receivers should check Canceled before treating the document changes as applied.
        /// </summary>
        public CommandTransactionCompletedMessage(object sender, DrawingDocument targetDocument, bool canceled)
        {
            this.Sender = sender;
            this.Canceled = canceled;
            this.TargetDocument = targetDocument;
        }


        /// <summary>
        /// Gets the value indicating that command transaction was canceled.
        /// </summary>
        public bool Canceled { get; }

        /// <summary>
        /// Gets the document on which items transaction has completed.
        /// </summary>
        public DrawingDocument TargetDocument { get; }

        /// <summary>
        /// Gets the <see cref="object"/> that sent message.
        /// </summary>
        public object Sender { get; }
    }
}
