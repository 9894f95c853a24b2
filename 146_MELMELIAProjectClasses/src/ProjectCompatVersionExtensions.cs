using System;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Various version-specific utility functions.
    /// </summary>
    public static class ProjectCompatVersionExtensions
    {
        /// <summary>
        /// Given two project version values, return the greater one.
        /// </summary>
        public static ProjectCompatVersion Max(this ProjectCompatVersion thisVersion, ProjectCompatVersion otherVersion)
        {
            // On a tie, thisVersion is returned.
            return otherVersion > thisVersion ? otherVersion : thisVersion;
        }

        /// <summary>
        /// Return the version corresponding to this <see cref="ProjectCompatVersion"/> value.
        /// </summary>
        public static Version GetVersion(this ProjectCompatVersion thisVersion)
        {
            // The version is read from the CompatVersion attribute on the enum value.
            return CompatVersionAttribute.GetVersion<ProjectCompatVersion>(thisVersion);
        }
    }
}
