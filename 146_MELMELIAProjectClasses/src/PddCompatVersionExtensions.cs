/*
 * Helpers for PddCompatVersion. Max returns the later of two values by enum ordering, keeping the
 * first on a tie. GetVersion reads the Version recorded for a value through
 * CompatVersionAttribute.
 */
namespace MELMELIA.ProjectClasses
{
    using System;
    using MELMELIA.Common;

    public static class PddCompatVersionExtensions
    {
        public static PddCompatVersion Max(this PddCompatVersion thisVersion, PddCompatVersion otherVersion)
        {
            return thisVersion >= otherVersion ? thisVersion : otherVersion;
        }

        public static Version GetVersion(this PddCompatVersion thisVersion)
        {
            return CompatVersionAttribute.GetVersion(thisVersion);
        }
    }
}
