/*
 * Carries an impedance profile id as a plain Guid through ImpedanceProfileMessageBase, unlike the
 * layer and span messages, which use typed ids.
 */
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class ImpedanceProfileAddedMessage: ImpedanceProfileMessageBase
    {
        public ImpedanceProfileAddedMessage(object sender, Guid documentId, Guid impedanceProfileId)
            : base(sender, documentId, impedanceProfileId)
        {
        }
    }
}
