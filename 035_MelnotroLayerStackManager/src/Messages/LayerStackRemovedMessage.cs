/*
 * Identical in shape to LayerStackAddedMessage, carrying the stack Guid via LayerStackMessageBase;
 * its type is the only distinction.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerStackRemovedMessage : LayerStackMessageBase
    {
        public LayerStackRemovedMessage(object sender, Guid documentId, Guid stackId) : base(sender, documentId, stackId)
        {
        }
    }
}
