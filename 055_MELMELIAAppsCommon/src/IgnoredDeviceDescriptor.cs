using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// IgnoredDeviceDescriptor describes a device which we should not attempt to identify. It has no
    /// file name as such information is not used for ignored devices.
    /// </summary>
    public class IgnoredDeviceDescriptor : DeviceSettingsDescriptor
    {
        public IgnoredDeviceDescriptor(DeviceDescriptor device, string deviceNote)
            : base(device, DeviceSettingsType.Ignored, deviceNote)
        {
        }

        /// <summary>
        /// Shares the same Device instance with the original; only the wrapper is new.
        /// </summary>
        public override DeviceSettingsDescriptor Clone()
        {
            return new IgnoredDeviceDescriptor(Device, DeviceNote);
        }

        /// <summary>
        /// Copies the device through Device.Clone so the copy has its own device.
        /// </summary>
        public override DeviceSettingsDescriptor DeepClone()
        {
            return new IgnoredDeviceDescriptor(Device.Clone(), DeviceNote);
        }

        /// <summary>
        /// Keeps the note but swaps the device in a new descriptor.
        /// </summary>
        public override DeviceSettingsDescriptor SubstituteDevice(
            DeviceDescriptor newDevice)
        {
            return new IgnoredDeviceDescriptor(newDevice, DeviceNote);
        }

        public override string[] LogText
        {
            // Log fields are the action word, the device and the note, in that order.
            get { return new[] { "Ignore", Device.ToString(), DeviceNote }; }
        }

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }
    }
}
