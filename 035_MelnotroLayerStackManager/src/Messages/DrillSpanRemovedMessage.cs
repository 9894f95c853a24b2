/*
 * Has the same constructor shape as DrillSpanAddedMessage and the same DrillSpanId through
 * DrillSpanMessageBase, so the class type alone tells them apart.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class DrillSpanRemovedMessage : DrillSpanMessageBase
    {
        public DrillSpanRemovedMessage(object sender, Guid documentId, DrillSpanId drillSpanId) : base(sender, documentId, drillSpanId)
        {
        }
    }
}
