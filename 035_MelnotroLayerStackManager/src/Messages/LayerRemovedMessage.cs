/*
 * Carries a LayerId through LayerMessageBase exactly as LayerAddedMessage does, so only its type
 * marks it as distinct.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerRemovedMessage : LayerMessageBase
    {
        public LayerRemovedMessage(object sender, Guid documentId, LayerId layerId) : base(sender, documentId, layerId)
        {
        }
    }
}
