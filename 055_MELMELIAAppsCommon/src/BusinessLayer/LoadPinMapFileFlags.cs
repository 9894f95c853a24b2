/*
 * Bit flags for pinmap loading; Default equals AllowXJEaseInTrst, value 4.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    [Flags]
    public enum LoadPinMapFileFlags
    {
        None = 0,
        MustBeXJLink1 = 1,
        MustBeXJLink2 = 2,
        AllowXJEaseInTrst = 4,
        Default = AllowXJEaseInTrst,
    }
}
