using System;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses.ExternalHardware
{
    /// <summary>
    /// The device visitor under the case names the device queries use (a test chip's actual JTAG device,
    /// a multicore device's test device, "otherwise" for the rest); see <see cref="DeviceVisitors"/>.
    /// </summary>
    public static class ExternalHardwareExtensions
    {
        public static T Visit<T>(Device device,
            Func<IgnoredDevice, T> ignoredDevice = null,
            Func<JtagDevice, T> jtagDevice = null,
            Func<LogicDevice, T> logicDevice = null,
            Func<MulticoreDevice, T> mcd = null,
            Func<TestDevice, T> testDevice = null,
            Func<UnfittedDevice, T> unFittedDevice = null,
            Func<ExcludedDevice, T> excludedDevice = null,
            Func<JtagDevice, TestDevice, T> testChipActual = null,
            Func<MulticoreDevice, TestDevice, T> mcdActual = null,
            Func<Device, T> otherwise = null)
        {
            return device.Visit(ignoredDevice, jtagDevice, logicDevice, mcd, testDevice, unFittedDevice, excludedDevice,
                testChipActual, mcdActual, otherwise);
        }
    }
}
