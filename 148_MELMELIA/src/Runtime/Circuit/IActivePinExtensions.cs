/*
 * Turns an active pin into a PinDescriptor from its component's descriptor and pin number, with
 * the device name shown.
 */
namespace MELMELIA.Runtime.Circuit
{
    using MELMELIA.Common;

    public static class IActivePinExtensions
    {
        public static PinDescriptor ToDescriptor(this IActivePin pin)
        {
            DeviceDescriptor deviceDescriptor = pin.Component.ToDescriptor();
            return new PinDescriptor(deviceDescriptor, pin.PinNum){ DisplayBoardName = deviceDescriptor.DisplayBoardName, DisplayDeviceName = true };
        }
    }
}
