/*
 * Adds nothing to ImpedanceProfileMessageBase; only its type distinguishes it from the added and
 * removed variants, whose constructors are identical.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ImpedanceProfileChangedMessage: ImpedanceProfileMessageBase
    {
        public ImpedanceProfileChangedMessage(object sender, Guid documentId, Guid impedanceProfileId)
            : base(sender, documentId, impedanceProfileId)
        {
        }
    }
}
