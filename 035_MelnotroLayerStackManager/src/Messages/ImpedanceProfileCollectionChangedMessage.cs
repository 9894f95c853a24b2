/*
 * Holds only the sender and document id, with no profile or stack id, passed straight to
 * DocumentMessageBase.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ImpedanceProfileCollectionChangedMessage: DocumentMessageBase
    {
        public ImpedanceProfileCollectionChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
