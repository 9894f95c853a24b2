/*
 * A properties message with no data of its own; both constructors defer to PropertiesMessageBase,
 * one forwarding the sender.
 */
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    public class DocumentProjectChangedMessage : PropertiesMessageBase
    {
        public DocumentProjectChangedMessage() : base() { }

        public DocumentProjectChangedMessage(object sender) : base(sender) { }

    }
}
