/*
 * Carries the file path to save, together with the object that sent the request.
 */
namespace Melnotro.Designer.SystemDesign.UI.Messages
{
    using global::Infrastructure.Messaging.Interfaces;

    public class SaveFileMessage : IMessage
    {
        public SaveFileMessage(object sender, string filePath)
        {
            this.Sender = sender;
            this.FilePath = filePath;
        }

        public object Sender { get; }

        public string FilePath { get; }
    }
}
