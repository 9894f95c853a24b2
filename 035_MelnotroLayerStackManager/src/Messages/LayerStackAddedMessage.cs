/*
 * Forwards sender, document id and stack Guid to LayerStackMessageBase and adds nothing beyond its
 * type.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerStackAddedMessage : LayerStackMessageBase
    {
        public LayerStackAddedMessage(object sender, Guid documentId, Guid stackId) : base(sender, documentId, stackId)
        {
        }
    }
}
