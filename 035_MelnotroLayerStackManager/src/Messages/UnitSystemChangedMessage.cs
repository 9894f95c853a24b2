/*
 * Unit-system change message that carries only its sender and is not tied to any document.
 */
using Melnotro.Infrastructure.Messaging;

namespace Melnotro.LayerStackManager.Messages
{
    public class UnitSystemChangedMessage : MessageBase
    {
        public UnitSystemChangedMessage(object sender) : base(sender)
        {
        }
    }
}
