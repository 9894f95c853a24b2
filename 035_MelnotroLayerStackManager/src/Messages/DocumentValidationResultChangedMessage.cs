/*
 * Reports, by its type alone, that a document's validation result changed; it carries only the
 * sender and document id.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class DocumentValidationResultChangedMessage : DocumentMessageBase
    {
        public DocumentValidationResultChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
