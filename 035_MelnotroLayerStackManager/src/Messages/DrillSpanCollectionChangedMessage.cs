/*
 * Names the affected layer stack by Guid through LayerStackMessageBase instead of a DrillSpanId,
 * and adds no members of its own.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class DrillSpanCollectionChangedMessage: LayerStackMessageBase
    {
        public DrillSpanCollectionChangedMessage(object sender, Guid documentId, Guid stackId)
            : base(sender, documentId, stackId)
        {
        }
    }
}
