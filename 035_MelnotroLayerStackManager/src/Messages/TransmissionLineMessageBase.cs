/*
 * Abstract base that stores a read-only TransmissionLineId alongside the sender and document id
 * passed to DocumentMessageBase. The id is assigned once in the constructor, and each transmission
 * line message derives from this class without adding members.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class TransmissionLineMessageBase : DocumentMessageBase
    {
        public TransmissionLineMessageBase(object sender, Guid documentId, TransmissionLineId transmissionLineId) : base(sender, documentId)
        {
            TransmissionLineId = transmissionLineId;
        }

        #region Public Properties

        public TransmissionLineId TransmissionLineId { get; }

        #endregion
    }
}
