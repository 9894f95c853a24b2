/*
 * Shares its constructor and ViaSpanId payload with the added and removed variants; its class type
 * is the sole difference.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class ViaSpanChangedMessage : ViaSpanMessageBase
    {
        public ViaSpanChangedMessage(object sender, Guid documentId, ViaSpanId viaSpanId) : base(sender, documentId, viaSpanId)
        {
        }
    }
}
