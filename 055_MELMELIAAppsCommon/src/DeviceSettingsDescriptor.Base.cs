using System;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Base of every device categorisation: the device, the kind of categorisation and the note
    /// attached to the device.
    /// </summary>
    public abstract class DeviceSettingsDescriptor : IEquatable<DeviceSettingsDescriptor>, IHasKey
    {
        public DeviceDescriptor Device { get; }

        public DeviceSettingsType Type { get; }

        public string DeviceNote { get; }

        /// <summary>Categorisations are kept by the key of their device.</summary>
        public string Key => Device.Key;

        protected DeviceSettingsDescriptor(DeviceDescriptor device, DeviceSettingsType type, string deviceNote)
        {
            Device = device;
            Type = type;
            DeviceNote = deviceNote ?? string.Empty;
        }

        public abstract DeviceSettingsDescriptor Clone();

        public abstract DeviceSettingsDescriptor DeepClone();

        public abstract DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice);

        public abstract string[] LogText { get; }

        /// <summary>True for the categorisation of a connect (passive) device.</summary>
        public bool IsConnectDevice { get; protected internal set; }

        public abstract void Accept(IDeviceSettingsDescriptorVisitor v);

        /// <summary>The JTAG part of this categorisation (itself, or the JTAG half of a JTAG test device), else null.</summary>
        public JTAGDeviceDescriptor AsJtagDevice() => this switch
        {
            JTAGDeviceDescriptor jtag => jtag,
            JTAGTestDeviceDescriptor jtagTest => jtagTest.JTAGSettings,
            _ => null,
        };

        /// <summary>The test part of this categorisation (itself, or the test half of a JTAG test device), else null.</summary>
        public TestDeviceDescriptor AsTestDevice() => this switch
        {
            TestDeviceDescriptor test => test,
            JTAGTestDeviceDescriptor jtagTest => jtagTest.TestSettings,
            _ => null,
        };

        public virtual bool Equals(DeviceSettingsDescriptor other)
        {
            return other != null
                && Type == other.Type
                && Equals(Device, other.Device)
                && DeviceNote == other.DeviceNote;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceSettingsDescriptor);
        }

        public override int GetHashCode()
        {
            var hash = new System.HashCode();
            hash.Add(Device);
            hash.Add(Type);
            hash.Add(DeviceNote);
            return hash.ToHashCode();
        }

        public override string ToString()
        {
            return $"{Device} {Type}";
        }
    }
}
