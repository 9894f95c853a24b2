/*
 * Base for messages tied to one document; it adds that document's Guid to the sender kept by
 * MessageBase.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class DocumentMessageBase : MessageBase
    {
        public DocumentMessageBase(object sender, Guid documentId) : base(sender)
        {
            DocumentId = documentId;
        }

        public Guid DocumentId { get; }
    }
}
