using System;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Logic
{
    /// <summary>
    /// Represents a version of compatibility with Ldd.
    /// </summary>
    public sealed class LddCompatVersion : CompatVersion<LddCompatVersion>
    {
        /// <summary>
        /// Initial version of LddCompatVersion.
        /// </summary>
        public static LddCompatVersion Initial { get; } = new LddCompatVersion(1, new Version(2, 4, 0, 0), nameof(LddCompatVersion), string.Empty);

        /// <summary>
        /// Version 2 of LddCompatVersion.
        /// </summary>
        public static LddCompatVersion MultiDeviceLogic { get; } = new LddCompatVersion(2, new Version(4, 0, 0, 0), nameof(LddCompatVersion), string.Empty);

        /// <summary>
        /// Private so the only instances are the static versions; value orders the versions and
        /// Version is the release that introduced each one.
        /// </summary>
        private LddCompatVersion(uint value, Version version, string name, string description)
            : base(value, version, name, description)
        {
        }
    }
}
