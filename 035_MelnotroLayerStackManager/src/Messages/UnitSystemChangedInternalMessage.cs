/*
 * Unit-system change message bound to one document, unlike UnitSystemChangedMessage, which carries
 * no document id.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class UnitSystemChangedInternalMessage : DocumentMessageBase
    {
        public UnitSystemChangedInternalMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }
}
