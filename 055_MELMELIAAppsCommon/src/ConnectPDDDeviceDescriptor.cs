using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;

namespace MELMELIA.AppsCommon
{
    /// <summary>A passive (connect) device categorised with a PDD file, from disk or from a library.</summary>
    public class ConnectPDDDeviceDescriptor : AssignedFileSettingsDescriptor, INoWarn
    {
        public ConnectPDDDeviceDescriptor(DeviceDescriptor device, MelmeliaFile pddFile, string deviceNote, bool noWarn)
            : base(device, pddFile, DeviceSettingsType.Connect, deviceNote)
        {
            NoWarn = noWarn;
            IsConnectDevice = true;
        }

        public ConnectPDDDeviceDescriptor(DeviceDescriptor device, LibraryFile libFile, string deviceNote, bool noWarn, MELMELIA.IO.IIoContext brdIo)
            : base(device, libFile, brdIo, DeviceSettingsType.Connect, deviceNote)
        {
            NoWarn = noWarn;
            IsConnectDevice = true;
        }

        private ConnectPDDDeviceDescriptor(ConnectPDDDeviceDescriptor other, DeviceDescriptor newDevice = null, MelmeliaFile filename = null)
            : base(other, newDevice, filename)
        {
            NoWarn = other.NoWarn;
            IsConnectDevice = true;
        }

        public bool NoWarn { get; set; }

        public override string[] LogText => new[]
        {
            "Passive",
            Device.ToString(),
            FileDisplayName,
            DeviceNote,
            NoWarn.ToString()
        };

        public override DeviceSettingsDescriptor Clone() => new ConnectPDDDeviceDescriptor(this);

        public override DeviceSettingsDescriptor DeepClone() =>
            new ConnectPDDDeviceDescriptor(this, Device.Clone(), Filename?.Clone());

        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice) =>
            new ConnectPDDDeviceDescriptor(this, newDevice);

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }

        public override bool Equals(DeviceSettingsDescriptor other) =>
            other is ConnectPDDDeviceDescriptor pdd && NoWarn == pdd.NoWarn && base.Equals(other);

        public override int GetHashCode() => System.HashCode.Combine(base.GetHashCode(), NoWarn);
    }
}
