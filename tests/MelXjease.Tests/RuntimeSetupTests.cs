using System;
using System.IO;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Runtime.Isolation;
using Xunit;

namespace MelXjease.Tests
{
    public class RuntimeSetupTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melxjrs-" + Guid.NewGuid().ToString("N"));

        public RuntimeSetupTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void ARuntimeStartupFromAProjectWithoutAJtagConfigurationTakesTheDefaultsAndTheProjectsIdcodeCheck()
        {
            using (var project = new Project(new BaseIoContext(m_dir), "test.xjp"))
            {
                project.DoChecks = true;
                project.Chain.IdcodeCheck = false;

                var startup = new RuntimeStartup(project, new HardwareConfig());

                Assert.False(startup.JtagConfig.IdcodeCheckEnabled);
                Assert.False(startup.JtagConfig.ShowPins);
            }
        }

        [Fact]
        public void AMissingValueForAnArgumentOrOutParameterConvertsToTheDefaultValue()
        {
            // TestFunctionMethod converts each argument to its parameter type, by-ref for outputs.
            Assert.Equal(default(IntValue), ValueConverter.ConvertTo(typeof(IntValue), null));
            Assert.Equal(default(StringValue), ValueConverter.ConvertTo(typeof(StringValue).MakeByRefType(), null));
        }
    }
}
