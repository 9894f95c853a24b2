using System;

using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Specifies the different compatibility modes devices support.<br/> All devices can be considered DeviceFileCompatVersion.Base, until they specify a set of features they use, which would demand a higher version number.
    /// </summary>
    public class DeviceFileCompatVersion : CompatVersion<DeviceFileCompatVersion>
    {
        /// <summary>
        /// Private so the levels below are the only instances; each pairs a uint ordinal, the first
        /// tool release supporting the level, a name and a description, all passed unchanged to
        /// CompatVersion.
        /// </summary>
        private DeviceFileCompatVersion(uint value, Version version, string name, string description) : base(value, version, name, description) { }

        /// <summary>
        /// Basic device.
        /// </summary>
        public static DeviceFileCompatVersion Base { get; } = new DeviceFileCompatVersion(1, new Version(1, 4, 0, 0), "Base", "");

        /// <summary>
        /// Uses configurable components
        /// </summary>
        public static DeviceFileCompatVersion Configuration { get; } = new DeviceFileCompatVersion(2, new Version(2, 5, 3, 0), "Configuration", "One or more device files have configuration variables defined");

        /// <summary>
        /// Uses a major version greater than one.
        /// </summary>
        public static DeviceFileCompatVersion MajorVersion { get; } = new DeviceFileCompatVersion(3, new Version(2, 5, 5, 0), "MajorVersion", "One or more device files have a major version greater than one assigned");

        /// <summary>
        /// Uses complex conditions on configurable components
        /// </summary>
        public static DeviceFileCompatVersion ConfigurationComplexConditions { get; } = new DeviceFileCompatVersion(4, new Version(2, 5, 7, 0), "ConfigurationComplexConditions", "One or more device files have configuration variables with complex conditions assigned to them");

        /// <summary>
        /// Uses configurable components with help and defaults
        /// </summary>
        public static DeviceFileCompatVersion ConfigurationHelpAndDefaults { get; } = new DeviceFileCompatVersion(5, new Version(2, 6, 2, 0), "ConfigurationHelpAndDefaults", "One or more device files have configuration variables that have help text or default values assigned");

        /// <summary>
        /// Uses PCOLA parameters
        /// </summary>
        public static DeviceFileCompatVersion PcolaScores { get; } = new DeviceFileCompatVersion(6, new Version(3, 8, 5, 0), "PcolaScores", "One or more device files have PCOLA/SOQ scores configured");

        /// <summary>
        /// Uses project file keywords as bus names
        /// </summary>
        public static DeviceFileCompatVersion CircuitPreambleBusNames { get; } = new DeviceFileCompatVersion(7, new Version(3, 10, 100, 0), "CircuitPreambleBusNames", "One or more device files contain bus names that conflict with project file keywords");

        /// <summary>
        /// Uses device file keywords as bus names
        /// </summary>
        public static DeviceFileCompatVersion DevicePreambleBusNames { get; } = new DeviceFileCompatVersion(8, new Version(3, 11, 5, 0), "DevicePreambleBusNames", "One or more device files contain bus names that conflict with device file keywords");
    }
}
