/*
 * Abstract base that stores a read-only stack Guid beside the sender and document id. The stack
 * messages and the drill span, layer and via span collection messages all derive from it.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class LayerStackMessageBase : DocumentMessageBase
    {
        public LayerStackMessageBase(object sender, Guid documentId, Guid stackId) : base(sender, documentId)
        {
            StackId = stackId;
        }

        #region Public Properties

        public Guid StackId { get; }

        #endregion
    }
}
