/*
 * Passes a ViaSpanId through ViaSpanMessageBase and adds nothing, so only its type separates it
 * from the other via span messages.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class ViaSpanAddedMessage : ViaSpanMessageBase
    {
        public ViaSpanAddedMessage(object sender, Guid documentId, ViaSpanId viaSpanId) : base(sender, documentId, viaSpanId)
        {
        }
    }
}
