/*
 * Dirtiness flags; All is 0xFFFF, which covers the Major, Minor and Variants bits.
 */
using System;

namespace MELMELIA.AppsCommon
{
    [Flags]
    public enum ProjectDirtiness : uint
    {
        None = 0,
        Major = 1,
        Minor = 2,
        Variants = 4,
        All = 0xFFFF,
    }
}
