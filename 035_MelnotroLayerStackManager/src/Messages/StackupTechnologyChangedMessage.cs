/*
 * Holds only sender and document id, like StackupChangedMessage, and is told apart from it by type
 * alone.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class StackupTechnologyChangedMessage : DocumentMessageBase
    {
        public StackupTechnologyChangedMessage(object sender, Guid documentId)
            : base(sender, documentId)
        {
        }
    }
}
