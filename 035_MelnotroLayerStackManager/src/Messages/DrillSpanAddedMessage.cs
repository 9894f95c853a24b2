/*
 * Passes a DrillSpanId up through DrillSpanMessageBase and adds nothing, so only its type sets it
 * apart from DrillSpanRemovedMessage.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class DrillSpanAddedMessage : DrillSpanMessageBase
    {
        public DrillSpanAddedMessage(object sender, Guid documentId, DrillSpanId drillSpanId) : base(sender, documentId, drillSpanId)
        {
        }
    }
}
