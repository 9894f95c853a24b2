/*
 * Passes a TransmissionLineId through TransmissionLineMessageBase and adds no members, so it
 * differs from the changed and removed transmission line messages only by its class type.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class TransmissionLineAddedMessage : TransmissionLineMessageBase
    {
        public TransmissionLineAddedMessage(object sender, Guid documentId, TransmissionLineId transmissionLineId)
            : base(sender, documentId, transmissionLineId)
        {
        }
    }
}
