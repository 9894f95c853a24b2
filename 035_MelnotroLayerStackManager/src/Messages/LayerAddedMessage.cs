/*
 * Passes a LayerId through LayerMessageBase and adds no members, so it differs from the changed
 * and removed variants only by type.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerAddedMessage : LayerMessageBase
    {
        public LayerAddedMessage(object sender, Guid documentId, LayerId layerId) : base(sender, documentId, layerId)
        {
        }
    }
}
