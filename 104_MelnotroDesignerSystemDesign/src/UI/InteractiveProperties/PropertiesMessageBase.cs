/*
 * Base for interactive-properties messages that act both as IMessage and as INotification. It
 * holds only the sender, which stays null with the parameterless constructor.
 */
using Infrastructure.Messaging.Interfaces;
using RT_ClientServerInterface;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    public class PropertiesMessageBase : IMessage, INotification
    {
        public PropertiesMessageBase()            
        {            
        }

        public PropertiesMessageBase(object sender):this()
        {
            Sender = sender;
        }

        public object Sender { get; set; }
    }
}
