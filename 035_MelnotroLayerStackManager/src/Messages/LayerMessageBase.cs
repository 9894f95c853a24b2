/*
 * Abstract base that adds a read-only LayerId to the sender and document id handled by
 * DocumentMessageBase. The added, changed and removed layer messages all derive from it without
 * adding anything.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class LayerMessageBase : DocumentMessageBase
    {
        public LayerMessageBase(object sender, Guid documentId, LayerId layerId) : base(sender, documentId)
        {
            LayerId = layerId;
        }

        #region Public Properties

        public LayerId LayerId { get; }

        #endregion
    }
}
