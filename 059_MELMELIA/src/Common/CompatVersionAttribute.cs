using System;
using MELMELIA.Reflection;

namespace MELMELIA.Common
{
    // Specify earliest tool version compatible with the usage of this enum specifier
    // e.g. for
    //    enum CompactPackLevel
    //    {
    //        [CompatVersion(3, 13)]
    //            Standard,
    //        [CompatVersion(3, 14)]
    //            Extreme
    //    }
    //
    //   PackLevel.Standard is compatible with 3.13,  PackLevel.Extreme is only compatible from 3.14
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CompatVersionAttribute : Attribute
    {
        public readonly Version Version;

        public CompatVersionAttribute(int major, int minor)
        {
            Version = new Version(major, minor, 0, 0);
        }

        public CompatVersionAttribute(int major, int minor, int revision)
        {
            Version = new Version(major, minor, revision, 0);
        }

        public CompatVersionAttribute(string version)
        {
            // Throws for strings Version cannot parse. A two-part string leaves build and revision
            // at -1, unlike the int constructors.
            Version = new Version(version);
        }

        /// <summary>
        /// Returns null when the value has no CompatVersion attribute, meaning no minimum is
        /// recorded.
        /// </summary>
        public static Version GetVersion<T>(T value) where T : struct
        {
            var attr = EnumExtensions.GetAttribute<CompatVersionAttribute>(value);
            return attr?.Version;
        }
    }
}
