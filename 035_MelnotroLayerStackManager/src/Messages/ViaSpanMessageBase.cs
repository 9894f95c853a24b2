/*
 * Abstract base that adds a read-only ViaSpanId to the sender and document id handled by
 * DocumentMessageBase. The id is set once in the constructor and is never reassigned.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class ViaSpanMessageBase : DocumentMessageBase
    {
        public ViaSpanMessageBase(object sender, Guid documentId, ViaSpanId viaSpanId) : base(sender, documentId)
        {
            ViaSpanId = viaSpanId;
        }

        #region Public Properties

        public ViaSpanId ViaSpanId { get; }

        #endregion
    }
}
