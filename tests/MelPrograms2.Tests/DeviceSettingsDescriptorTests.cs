using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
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
            public override void Accept(IDeviceSettingsDescriptorVisitor v) { }
        }

        [Fact]
        public void NullFileNamesAreEqualButNotEqualToANamedFile()
        {
            var named = new FileDescriptor(new MelmeliaFile("u1.bsd", "/tmp", MelmeliaFileType.BSDL, (BaseIoContext)null));

            Assert.True(new FileDescriptor(null).Equals(new FileDescriptor(null)));
            Assert.False(new FileDescriptor(null).Equals(named));
            Assert.False(named.Equals(new FileDescriptor(null)));
        }

        [Fact]
        public void ConvertSingle_KeepsOnlyTheFirstCore_AndConvertMultiMakesItOneOptionalCoreWithAnEmptyMcdFile()
        {
            MelmeliaFile Bsdl(string name) => new MelmeliaFile(name, "/tmp", MelmeliaFileType.BSDL, (BaseIoContext)null);
            var cores = new[]
            {
                new JtagCoreDescriptor("core1", Bsdl("c1.bsd"), new System.Collections.Generic.List<string>(), false),
                new JtagCoreDescriptor("core2", Bsdl("c2.bsd"), new System.Collections.Generic.List<string>(), false),
            };
            var multi = new JTAGDeviceDescriptor(new DeviceDescriptor("Board", "U1"),
                new MelmeliaFile("u1.mcd", "/tmp", MelmeliaFileType.Mcd, (BaseIoContext)null), cores, "note", false, JtagPinNumbers.Null);

            var single = multi.ConvertSingle();

            Assert.False(single.IsMulticore);
            Assert.Equal("core1", Assert.Single(single.Cores).Name);
            Assert.Equal(cores[0].BsdlFile, single.Filename);
            Assert.Throws<System.InvalidOperationException>(() => single.ModifyMulti());

            var back = single.ConvertMulti();
            Assert.True(back.IsMulticore);
            Assert.True(Assert.Single(back.Cores).Optional);
            Assert.Equal("", back.Filename.FileName);
        }
    }
}
