using System;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Base of every device categorisation: the device, the kind of categorisation and the note
    /// attached to the device.
    /// </summary>
    public abstract class DeviceSettingsDescriptor : IEquatable<DeviceSettingsDescriptor>
    {
        public DeviceDescriptor Device { get; }

        public DeviceSettingsType Type { get; }

        public string DeviceNote { get; }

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
