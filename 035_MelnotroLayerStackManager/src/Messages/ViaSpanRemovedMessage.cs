/*
 * Carries the ViaSpanId via ViaSpanMessageBase exactly as ViaSpanAddedMessage does, differing from
 * it only by type.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class ViaSpanRemovedMessage : ViaSpanMessageBase
    {
        public ViaSpanRemovedMessage(object sender, Guid documentId, ViaSpanId viaSpanId) : base(sender, documentId, viaSpanId)
        {
        }
    }
}
