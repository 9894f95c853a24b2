/*
 * Holds only sender and document id, passed to DocumentMessageBase, with no id of any item.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class StackupChangedMessage : DocumentMessageBase
    {
        public StackupChangedMessage(object sender, Guid documentId)
            : base(sender, documentId)
        {
        }
    }
}
