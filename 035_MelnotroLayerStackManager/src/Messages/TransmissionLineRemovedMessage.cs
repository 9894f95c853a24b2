/*
 * Mirrors TransmissionLineAddedMessage, carrying the TransmissionLineId via
 * TransmissionLineMessageBase, so the class type is the only thing that separates the two
 * messages.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class TransmissionLineRemovedMessage : TransmissionLineMessageBase
    {
        public TransmissionLineRemovedMessage(object sender, Guid documentId, TransmissionLineId transmissionLineId)
            : base(sender, documentId, transmissionLineId)
        {
        }
    }
}
