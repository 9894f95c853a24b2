/*
 * Reports a data-source change for one document, carrying only the sender and the document id.
 */
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class DocumentDataSourceChangedMessage : DocumentMessageBase
    {
        public DocumentDataSourceChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
