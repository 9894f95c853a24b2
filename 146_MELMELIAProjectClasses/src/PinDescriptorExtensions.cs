/*
 * Converts a pin descriptor into a pin reference that carries its device reference and pin key.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    public static class PinDescriptorExtensions
    {
        public static PinRef ToPinRef(this PinDescriptor pin)
        {
            DeviceRef device = pin.Device.ToDeviceRef();
            // Takes the external flag from the descriptor's device.
            device.IsExternal = pin.Device.IsExternal;
            return new PinRef(device, pin.PinKey);
        }
    }
}
