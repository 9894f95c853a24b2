/*
 * Carries just sender and document id to DocumentMessageBase, naming no particular stack.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerStackCollectionChangedMessage : DocumentMessageBase
    {

        public LayerStackCollectionChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {

        }
    }
}
