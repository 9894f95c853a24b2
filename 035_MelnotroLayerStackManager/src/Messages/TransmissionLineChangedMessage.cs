/*
 * Same constructor and TransmissionLineId payload as the added and removed variants; only the
 * class type distinguishes this message from them.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class TransmissionLineChangedMessage : TransmissionLineMessageBase
    {
        public TransmissionLineChangedMessage(object sender, Guid documentId, TransmissionLineId transmissionLineId) : base(sender, documentId, transmissionLineId)
        {
        }
    }
}
