/*
 * Reports that one drill span in a document changed, passing its DrillSpanId on to the base
 * constructor.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class DrillSpanChangedMessage : DrillSpanMessageBase
    {
        public DrillSpanChangedMessage(object sender, Guid documentId, DrillSpanId drillSpanId) : base(sender, documentId, drillSpanId)
        {
        }
    }
}
