/*
 * Identifies the affected layer stack by Guid through LayerStackMessageBase rather than by
 * ViaSpanId, and adds no members.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ViaSpanCollectionChangedMessage: LayerStackMessageBase
    {
        public ViaSpanCollectionChangedMessage(object sender, Guid documentId, Guid stackId)
            : base(sender, documentId, stackId)
        {
        }
    }
}
