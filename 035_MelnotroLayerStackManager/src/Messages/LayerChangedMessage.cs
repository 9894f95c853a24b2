/*
 * Same constructor and LayerId payload as the added and removed layer messages; only the class
 * type sets it apart.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerChangedMessage : LayerMessageBase
    {
        public LayerChangedMessage(object sender, Guid documentId, LayerId layerId) : base(sender, documentId, layerId)
        {
        }
    }
}
