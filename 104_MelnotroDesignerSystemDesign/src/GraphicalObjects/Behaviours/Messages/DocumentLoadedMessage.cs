/*
 * An IMessage that carries a loaded DrawingDocument together with the object that sent it.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Infrastructure.Messaging.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages
{
    public class DocumentLoadedMessage : IMessage
    {
        public DocumentLoadedMessage(object sender, DrawingDocument drawingDocument)
        {
            this.Sender = sender;
            this.Document = drawingDocument;
        }

        /// <summary>
        /// Set once in the constructor; nothing in this class checks it for null.
        /// </summary>
        public DrawingDocument Document { get; }

        /// <summary>
        /// Gets the <see cref="object"/> that sent message.
        /// </summary>
        public object Sender { get; }
    }
}
