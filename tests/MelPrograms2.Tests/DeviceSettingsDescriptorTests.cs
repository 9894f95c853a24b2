using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.IO;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The file-based categorisation rule of 055 that the assistant's device queries compare by.
    /// </summary>
    public class DeviceSettingsDescriptorTests
    {
        private class FileDescriptor : FileNameSettingsDescriptor
        {
            public FileDescriptor(MelmeliaFile file) : base(new DeviceDescriptor("Board", "U1"), file, DeviceSettingsType.JTAG, "note") { }
            public override DeviceSettingsDescriptor Clone() => this;
            public override DeviceSettingsDescriptor DeepClone() => this;
            public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice) => this;
            public override string[] LogText => new string[0];
        }

        [Fact]
        public void NullFileNamesAreEqualButNotEqualToANamedFile()
        {
            var named = new FileDescriptor(new MelmeliaFile("u1.bsd", "/tmp", MelmeliaFileType.BSDL, (BaseIoContext)null));

            Assert.True(new FileDescriptor(null).Equals(new FileDescriptor(null)));
            Assert.False(new FileDescriptor(null).Equals(named));
            Assert.False(named.Equals(new FileDescriptor(null)));
        }
    }
}
