/*
 * Wraps a pin descriptor in a link whose enabled state follows the pin.
 */
using MELMELIA.Common;

namespace MELMELIA.Errors
{
    internal class PinDescriptorLink : DescriptorLink
    {
        [JetBrains.Annotations.NotNull]
        private readonly PinDescriptor m_pin;

        /// <summary>
        /// False while the pin has no device.
        /// </summary>
        public override bool Enabled => m_pin.Device != null;

        public PinDescriptorLink(PinDescriptor pin)
            : base(pin)
        {
            m_pin = pin;
        }
    }
}
