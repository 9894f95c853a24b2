/*
 * Forwards sender and document id unchanged to DocumentMessageBase and adds no members, so its
 * class type is its only content.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class DocumentServicesChangedMessage : DocumentMessageBase
    {
        public DocumentServicesChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
