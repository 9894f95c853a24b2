using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// ExcludedDeviceDescriptor describes a device which should be excluded from testing. It has no
    /// file name as such information is not used for excluded devices.
    /// </summary>
    public class ExcludedDeviceDescriptor : DeviceSettingsDescriptor
    {
        public ExcludedDeviceDescriptor(DeviceDescriptor device, string deviceNote)
            : base(device, DeviceSettingsType.Excluded, deviceNote)
        {
        }

        /// <summary>
        /// Shares the same Device instance with the original; only the wrapper is new.
        /// </summary>
        public override DeviceSettingsDescriptor Clone()
        {
            return new ExcludedDeviceDescriptor(Device, DeviceNote);
        }

        /// <summary>
        /// Copies the device through Device.Clone so changes to the copy's device leave the
        /// original untouched.
        /// </summary>
        public override DeviceSettingsDescriptor DeepClone()
        {
            return new ExcludedDeviceDescriptor(Device.Clone(), DeviceNote);
        }

        /// <summary>
        /// Keeps the note but swaps the device, returning a new descriptor instead of changing this
        /// one.
        /// </summary>
        public override DeviceSettingsDescriptor SubstituteDevice(
            DeviceDescriptor newDevice)
        {
            return new ExcludedDeviceDescriptor(newDevice, DeviceNote);
        }

        public override string[] LogText
        {
            // Log fields are the action word, the device and the note, in that order.
            get { return new[] { "Exclude", Device.ToString(), DeviceNote }; }
        }

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }
    }
}
