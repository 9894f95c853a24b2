/*
 * Shares its constructor and stack Guid payload with the added and removed stack messages; only
 * the type differs.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class LayerStackChangedMessage : LayerStackMessageBase
    {
        public LayerStackChangedMessage(object sender, Guid documentId, Guid stackId) : base(sender, documentId, stackId)
        {
        }
    }
}
