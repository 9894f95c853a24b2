using System;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    /// <summary> Flags indicating which runtime interface members an external API provides.</summary>
    [Flags]
    internal enum RuntimeInterfaceFlags
    {
        None = 0,
        StopMethod = 1,
        FinishedMethod = 2,
        VersionProperty = 4,
        PrivateProperty = 8,
        /// <summary>
        /// All is the union of the four flags, 1+2+4+8.
        /// </summary>
        All = 15,
    }
}
