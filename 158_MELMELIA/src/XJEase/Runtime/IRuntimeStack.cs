/*
 * Gives the source location of the current point, or of where an exception arose.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Runtime
{
    internal interface IRuntimeStack
    {
        FileLocation GetCurrentLocation();
        FileLocation GetLocation(Exception exception);
    }
}
