/*
 * Mirrors ImpedanceProfileAddedMessage exactly, carrying the profile Guid via
 * ImpedanceProfileMessageBase; its class type is the only difference.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ImpedanceProfileRemovedMessage: ImpedanceProfileMessageBase
    {
        public ImpedanceProfileRemovedMessage(object sender, Guid documentId, Guid impedanceProfileId)
            : base(sender, documentId, impedanceProfileId)
        {
        }
    }
}
