/*
 * Identifies the affected layer stack by Guid through LayerStackMessageBase, not by LayerId, and
 * declares no members of its own.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerCollectionChangedMessage : LayerStackMessageBase
    {
        public LayerCollectionChangedMessage(object sender, Guid documentId, Guid stackId)
            : base(sender, documentId, stackId)
        {

        }
    }
}
