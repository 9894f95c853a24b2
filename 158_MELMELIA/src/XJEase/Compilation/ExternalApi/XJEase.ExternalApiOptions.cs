using System;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    /// <summary> Options describing an external API binary.</summary>
    [Flags]
    internal enum ExternalApiOptions
    {
        /// <summary>
        /// Flag values are powers of two so that options can be combined.
        /// </summary>
        None = 0,
        IsDuplicate = 1,
        IsUnpacked = 2,
        InGac = 4,
        InBinDir = 8,
    }
}
