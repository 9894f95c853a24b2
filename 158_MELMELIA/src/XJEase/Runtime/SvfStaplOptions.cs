using System;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Options can be combined, for example AutoSkew | Reset == 3.
    /// </summary>
    [Flags]
    internal enum SvfStaplOptions
    {
        None = 0,
        AutoSkew = 1,
        Reset = 2,
        /// <summary>Stops at the first failing compare.</summary>
        Stop = 4,
    }
}
