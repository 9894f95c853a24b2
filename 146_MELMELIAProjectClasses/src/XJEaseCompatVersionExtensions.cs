/*
 * Helpers for XJEaseCompatVersion. Max returns the later of two values by enum ordering, keeping
 * the first on a tie. GetVersion reads the Version recorded for a value through
 * CompatVersionAttribute.
 */
namespace MELMELIA.ProjectClasses
{
    using System;
    using MELMELIA.Common;

    public static class XJEaseCompatVersionExtensions
    {
        public static XJEaseCompatVersion Max(this XJEaseCompatVersion thisVersion, XJEaseCompatVersion otherVersion)
        {
            return thisVersion >= otherVersion ? thisVersion : otherVersion;
        }

        public static Version GetVersion(this XJEaseCompatVersion thisVersion)
        {
            return CompatVersionAttribute.GetVersion(thisVersion);
        }
    }
}
