/*
 * Reports, by type alone, that a document's impedance profile was computed; it holds nothing
 * beyond the sender and document id.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ImpedanceProfileComputedMessage : DocumentMessageBase
    {
        public ImpedanceProfileComputedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
